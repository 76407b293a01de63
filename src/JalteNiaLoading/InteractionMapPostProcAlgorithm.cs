/*
 * Post-processes an interaction map in three passes that run in a fixed order. First, nodes with
 * no path to any end node get indirect edges to every event-based interaction node. Next, each
 * interaction point tags itself, and every node its Dijkstra search reaches, with its own unit ID.
 * Last, a depth-first pass recomputes the type of each node still marked Unknown. New edge IDs
 * come from the injected generator, or from a sequential one when none is given.
 */
using QuickGraph;
using QuickGraph.Algorithms;
using QuickGraph.Algorithms.Search;
using QuickGraph.Algorithms.ShortestPath;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class InteractionMapPostProcAlgorithm : AlgorithmBase<InteractionMap>
	{
		private IEdgeIDGenerator<InteractionNode, InteractionEdge> edgeIDGen;

		public InteractionMapPostProcAlgorithm(InteractionMap visitedGraph, IEdgeIDGenerator<InteractionNode, InteractionEdge> edgeIDGen)
			: base(visitedGraph)
		{
			this.edgeIDGen = edgeIDGen;
		}

		public InteractionMapPostProcAlgorithm(InteractionMap visitedGraph)
			: base(visitedGraph)
		{
			edgeIDGen = new SequentialEdgeIDGenerator<InteractionNode, InteractionEdge>();
		}

		protected override void InternalCompute()
		{
			// Dead ends are fixed first, so the indirect edges already exist when the later passes
			// search the graph.
			FixUpDeadEnds();
			AssociateInteractionUnits();
			FixUpNodeTypes();
		}

		private void FixUpDeadEnds()
		{
			var endNodes = VisitedGraph.FindEndNodes();
			var interactionNodes = VisitedGraph.FindEventBasedInteractionNodes();
			var distanceFromStart = new DijkstraShortestPathAlgorithm<InteractionNode, InteractionEdge>(VisitedGraph.Graph, InteractionMapExtensions.AllEdgesAvailable);
			distanceFromStart.Compute(VisitedGraph.GetStart());

			// Nodes farthest from the start come first. A node the search never reached counts as
			// double.MaxValue and so leads: distances 5, 2 and unreached are visited as unreached,
			// 5, 2.
			var sortedNodes = VisitedGraph.Graph.Vertices.OrderByDescending(interactionNode => 
				{
					double distance = double.MaxValue;
					return distanceFromStart.TryGetDistance(interactionNode, out distance) ? distance : double.MaxValue;
				});

			foreach (var node in sortedNodes)
			{
				if (!VisitedGraph.HasPathToAtLeastOne(node, endNodes))
				{
					// End nodes and interaction nodes were collected before any edge was added, so
					// these lists stay fixed during the loop.
					foreach (var interactionNode in interactionNodes)
					{
						var edge = new InteractionEdge(InteractionEdge.Type.Indirect, node, interactionNode);
						edge.SetID(GenerateEdgeID(edge));
						VisitedGraph.Graph.AddEdge(edge);
					}
				}
			}
		}

		private void AssociateInteractionUnits()
		{
			foreach (var node in VisitedGraph.Graph.Vertices)
			{
				if (node.NodeType != InteractionNode.Type.InteractionPoint)
					continue;
				node.AssociateWithUnit(node.ID);

				var algorithm = new DijkstraShortestPathAlgorithm<InteractionNode, InteractionEdge>(VisitedGraph.Graph, InteractionMapExtensions.StopAtInteractionPoints);
				// Each tree edge of the search tags both its endpoints with this point's ID.
				algorithm.TreeEdge += (edge => EdgeReachableFromInteractionPoint(edge, node.ID));
				algorithm.Compute(node);
			}
		}

		private void FixUpNodeTypes()
		{
			var algorithm = new DepthFirstSearchAlgorithm<InteractionNode, InteractionEdge>(this, VisitedGraph.Graph, new Dictionary<InteractionNode, GraphColor>(VisitedGraph.Graph.VertexCount));
			algorithm.DiscoverVertex += HandleVertex;
			algorithm.Compute();
		}

		private void EdgeReachableFromInteractionPoint(InteractionEdge edge, string unitID)
		{
			edge.Source.AssociateWithUnit(unitID);
			edge.Target.AssociateWithUnit(unitID);
		}

		private void HandleVertex(InteractionNode node)
		{
			FixUpNodeType(node);
		}

		private void FixUpNodeType(InteractionNode node)
		{
			// Nodes that already have a known type keep it.
			if (node.NodeType == InteractionNode.Type.Unknown)
				node.RecomputeType();
		}

		private int GenerateEdgeID(InteractionEdge edge)
		{
			return edgeIDGen.GenerateID(edge);
		}
	}
}

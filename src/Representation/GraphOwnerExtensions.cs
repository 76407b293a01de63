/*
 * Helpers on graph owners that copy a typed graph into an interface-typed graph and find vertices
 * by Equals rather than by reference.
 */
using System.Linq;
using QuickGraph;
using JalteNia.Assistant.Representation;
using UnityEngine;

namespace JalteNia.Assistant.Representation
{
    public static class GraphOwnerExtensions
    {
        public static IMutableBidirectionalGraph<IGraphNode, IEdge<IGraphNode>> ToNodeGraph<T>(this IGraphOwner<T, IEdge<T>> owner)
            where T:IGraphNode
        {
            // A graph of a node class is no graph of the node interface, so its nodes and edges are copied.
            var graph = new BidirectionalGraph<IGraphNode, IEdge<IGraphNode>>();
            graph.AddVertexRange(owner.Graph.Vertices.Cast<IGraphNode>());
            // New Edge objects are made from each edge's endpoints, so the copy keeps no edge
            // instance or subclass from the source graph.
            graph.AddEdgeRange(owner.Graph.Edges.Select(edge => new Edge<IGraphNode>(edge.Source, edge.Target)));
            return graph;
        }

        /// <summary>
        /// Returns the vertex already stored in the graph when one equals the argument, so callers
        /// share that instance. Otherwise the argument is added and returned. The scan is linear in
        /// the vertex count.
        /// </summary>
        public static TVertex GetOrAddVertex<TVertex, TEdge>(this IGraphOwner<TVertex, TEdge> owner, TVertex vertex)
            where TEdge:IEdge<TVertex>
        {
            foreach (var graphVertex in owner.Graph.Vertices)
            {
                if (graphVertex.Equals(vertex))
                {
                    return graphVertex;
                }
            }

            if (owner.Graph.AddVertex(vertex) == false)
            {
                Debug.LogError("Vertex not added!");
                // When the graph refuses the vertex, the error is logged and default is returned,
                // which is null for reference types.
                return default(TVertex);
            }
            return vertex;
        }

        /// <summary>
        /// On a miss, resultVertex is set to the argument itself rather than to default, and the
        /// method returns false.
        /// </summary>
        public static bool TryGetVertex<TVertex, TEdge>(this IGraphOwner<TVertex, TEdge> owner, TVertex vertex, out TVertex resultVertex)
            where TEdge : IEdge<TVertex>
        {
            foreach (var graphVertex in owner.Graph.Vertices)
            {
                if (graphVertex.Equals(vertex))
                {
                    resultVertex = graphVertex;
                    return true;
                }
            }

            resultVertex = vertex;
            return false;
        }
    }
}

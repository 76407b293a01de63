using QuickGraph.Algorithms;
using QuickGraph.Algorithms.ShortestPath;
using JalteNia.Assistant.Representation;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaScenario
{
    public static class InteractionMapExtensions
    {
        public static IEnumerable<InteractionNode> FindEventBasedInteractionNodes(this InteractionMap map)
        {
            HashSet<InteractionNode> eventNodes = new HashSet<InteractionNode>();
            foreach (var node in map.Graph.Vertices)
            {
                if (node.NodeType == InteractionNode.Type.InteractionPoint)
                {
                    StringProperty typeProp;
                    if (!node.TryGetProperty<StringProperty>("script_type", out typeProp))
                    {
                        continue;
                    }

                    if (typeProp.Val == "event")
                    {
                        eventNodes.Add(node);
                    }
                }
            }

            return eventNodes;
        }


        /// <summary>
        /// Returns all nodes with type <see cref="InteractionNode.Type.End"/>.
        /// </summary>
        /// <param name="map"></param>
        public static IEnumerable<InteractionNode> FindEndNodes(this InteractionMap map)
        {
            return map.Graph.Vertices.Where(node => node.NodeType == InteractionNode.Type.End);
        }


        /// <summary>
        /// Checks if a given node has a path in the graph to any of the nodes
        /// given by the argument <paramref name="endNodes"/>.
        /// </summary>
        public static bool HasPathToAtLeastOne(this InteractionMap map, InteractionNode node, IEnumerable<InteractionNode> endNodes)
        {
            if (node.NodeType == InteractionNode.Type.End)
            {
                return true;
            }

            DijkstraShortestPathAlgorithm<InteractionNode, InteractionEdge> dijkstraAlg
                = new DijkstraShortestPathAlgorithm<InteractionNode, InteractionEdge>(map.Graph, AllEdgesAvailable);
            dijkstraAlg.Compute(node);

            bool pathFound = false;
            foreach (InteractionNode endNode in endNodes)
            {
                double pathDistance;
                if (dijkstraAlg.TryGetDistance(endNode, out pathDistance))
                {
                    if (pathDistance < double.MaxValue)
                    {
                        pathFound = true;
                    }
                }
            }

            return pathFound;
        }


        /// <summary>
        /// Returns all nodes that are not end nodes but have no outgoing edges.
        /// </summary>
        public static IEnumerable<InteractionNode> FindDeadEnds(this InteractionMap map)
        {
            HashSet<InteractionNode> deadNodes = new HashSet<InteractionNode>();
            foreach (var node in map.Graph.Vertices)
            {
                if (node.NodeType == InteractionNode.Type.End)
                {
                    continue;
                }

                IEnumerable<InteractionEdge> outEdges;
                if (!map.Graph.TryGetOutEdges(node, out outEdges) || outEdges.Count() == 0)
                {
                    deadNodes.Add(node);
                }
            }

            return deadNodes;
        }


        /// <summary>
        /// Returns the single start node of the graph.
        /// Throws if none exists.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        public static InteractionNode GetStart(this InteractionMap graph)
        {
            InteractionNode start;
            if (!graph.TryGetVertex(new InteractionNode("0", InteractionNode.Type.Start), out start))
            {
                throw new NullReferenceException("No start vertex in interaction map.");
            }
            return start;
        }


        /// <summary>
        /// Used with shortest path computation to find the furthest away vertex.
        /// NOTE: assumes that the shortest path has been computed on the InteractionMap.
        /// </summary>
        public static InteractionNode GetFurthestNode(this InteractionMap map, DijkstraShortestPathAlgorithm<InteractionNode, InteractionEdge> shortestPathAlg)
        {
            InteractionNode furthestNode = null;
            shortestPathAlg.TryGetRootVertex(out furthestNode);
            double furthestDist = 0;
            foreach (var node in map.Graph.Vertices)
            {
                double nodeDist;
                if (shortestPathAlg.TryGetDistance(node, out nodeDist))
                {
                    if (!double.IsPositiveInfinity(nodeDist) && nodeDist < double.MaxValue)
                    {
                        if (nodeDist > furthestDist)
                        {
                            furthestDist = nodeDist;
                            furthestNode = node;
                        }
                    }
                }
            }
            return furthestNode;
        }


        /// <summary>
        /// Returns 1 for all edges - assumes all edges are equally weighted.
        /// </summary>
        public static double AllEdgesAvailable(InteractionEdge edge)
        {
            return 1;
        }


        /// <summary>
        /// Will not traverse the graph past interaction points.
        /// </summary>
        public static double StopAtInteractionPoints(InteractionEdge edge)
        {
            if (edge.Target.NodeType == InteractionNode.Type.InteractionPoint)
            {
                return double.PositiveInfinity;
            }
            else
            {
                return 1;
            }
        }
    }
}

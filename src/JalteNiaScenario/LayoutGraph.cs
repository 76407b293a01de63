/*
 * Holds a saved layout as a bidirectional graph of LayoutNodes, plus a property dictionary for
 * graph-wide values such as uid, name, title and background. Edges join every ordered pair of
 * distinct nodes, so each edge can report the position offset between its ends. AddNode wires a
 * new node to all existing ones unless told not to, and UpdateAllEdges can add any missing edges
 * later.
 */
using QuickGraph;
using JalteNia.Assistant.Representation;
using UnityEngine;

namespace JalteNia.Assistant.JalteNiaScenario
{
    public class LayoutGraph : BaseGraphOwner<LayoutNode, LayoutGraph.Edge>
    {
        /// <summary>
        /// Graph-level values live here, apart from each node's own property dictionary; the named
        /// properties below read and replace entries in it by key.
        /// </summary>
        IPropertyDictionary properties = new PropertyDictionary();

        public LayoutGraph() : base()
        {
            graph = new BidirectionalGraph<LayoutNode, Edge>();
        }

        /// <summary>
        /// The local origin, offsetting all the objects, such that they line up to the saved layout's origin.
        /// </summary>
        public Vector3 Position { get; set; }

        public int UID
        {
            get
            {
                return properties.Get<IntProperty>("uid").IntValue;
            }
            set
            {
                properties.Set(new IntProperty("uid", value));
            }
        }

        public string Name
        {
            get
            {
                return properties.Get<StringProperty>("name").Val;
            }
            set
            {
                properties.Set(new StringProperty("name", value));
            }
        }

        public void UpdateAllEdges()
        {
            foreach (var node in Graph.Vertices)
            {
                UpdateEdges(node);
            }
        }

        /// <summary>
        /// Adds an edge in each direction between the node and every other vertex, skipping pairs
        /// that already have one, so running it again adds nothing. Adding a fourth node to three
        /// connected ones gives six new edges.
        /// </summary>
        private void UpdateEdges(LayoutNode node)
        {
            foreach (var other in Graph.Vertices)
            {
                if (other == node)
                {
                    continue; // ignore edge between itself
                }

                Edge edge;
                if (!graph.TryGetEdge(node, other, out edge))
                {
                    edge = new Edge(node, other);
                    graph.AddEdge(edge);
                }
                if (!graph.TryGetEdge(other, node, out edge))
                {
                    edge = new Edge(other, node);
                    graph.AddEdge(edge);
                }
            }
        }

        public string Title
        {
            get
            {
                return properties.Get<StringProperty>("title").Val;
            }
            set
            {
                properties.Set(new StringProperty("title", value));
            }
        }

        public string Background
        {
            get
            {
                return properties.Get<StringProperty>("background").Val;
            }
            set
            {
                properties.Set(new StringProperty("background", value));
            }
        }

        public IPropertyDictionary Properties
        {
            get
            {
                return properties;
            }
        }

        public T GetProperty<T>(string name) where T : IProperty
        {
            return properties.Get<T>(name);
        }

        public bool TryGetProperty<T>(string name, out T property) where T : IProperty
        {
            return properties.TryGet<T>(name, out property);
        }

        /// <summary>
        /// With updateEdges false the node gets no edges until UpdateEdges runs for it, for example
        /// through UpdateAllEdges.
        /// </summary>
        public void AddNode(LayoutNode node, bool updateEdges = true)
        {
            Graph.AddVertex(node);
            if (updateEdges)
            {
                UpdateEdges(node);
            }
        }

        public int NumNodes
        {
            get
            {
                return graph.VertexCount;
            }
        }

        public class Edge : QuickGraph.Edge<LayoutNode>
        {
            public Edge(LayoutNode source, LayoutNode target) : base(source, target)
            {

            }

            /// <summary>
            /// Computed on each read from the current node positions, so it follows later moves; a
            /// source at (1,0,0) and a target at (4,2,0) give (3,2,0).
            /// </summary>
            public Vector3 Offset
            {
                get
                {
                    return Target.Position - Source.Position;
                }
            }
        }
    }
}

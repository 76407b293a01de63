using QuickGraph;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario
{
    public class InteractionMap : BaseGraphOwner<InteractionNode, InteractionEdge>
    {
        public InteractionMap()
        {
            graph = new BidirectionalGraph<InteractionNode, InteractionEdge>();
        }

        /// <summary>
        /// A map with the same ID, nodes and edges; edges added to the copy leave this map as it is.
        /// </summary>
        public InteractionMap Clone()
        {
            var clone = new InteractionMap();
            clone.SetID(ID);
            clone.graph.AddVertexRange(graph.Vertices);
            clone.graph.AddEdgeRange(graph.Edges);
            return clone;
        }
    }
}

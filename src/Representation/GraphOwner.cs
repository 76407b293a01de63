/*
 * Defines a wrapper that exposes a mutable bidirectional QuickGraph graph together with a GraphID
 * key, and a base implementation that holds both, with the id settable after construction.
 */
using System.Runtime.InteropServices.ComTypes;
using QuickGraph;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Representation
{
    public interface IGraphOwner<TVertex, TEdge> where TEdge : IEdge<TVertex>
    {
        /// <summary>
        /// The wrapped graph
        /// </summary>
        IMutableBidirectionalGraph<TVertex, TEdge> Graph { get; }

        /// <summary>
        /// The unique identifier of the graph. Useful for keys.
        /// </summary>
        GraphID ID { get; }
    }

    public class BaseGraphOwner<TVertex, TEdge> : IGraphOwner<TVertex, TEdge>
        where TEdge : IEdge<TVertex>
    {
        private GraphID id;

        /// <summary>
        /// Nothing here assigns this field, so Graph returns null until a subclass sets it.
        /// </summary>
        protected IMutableBidirectionalGraph<TVertex, TEdge> graph;


        public BaseGraphOwner(GraphID id)
        {
            this.id = id;
        }

        /// <summary>
        /// Without an id the owner starts as GraphID.None; SetID can assign one later.
        /// </summary>
        public BaseGraphOwner()
        {
            this.id = GraphID.None;
        }

        public IMutableBidirectionalGraph<TVertex, TEdge> Graph
        {
            get { return graph; }
        }

        public GraphID ID
        {
            get { return id; }
        }

        public void SetID(GraphID id)
        {
            this.id = id;
        }
    }
}

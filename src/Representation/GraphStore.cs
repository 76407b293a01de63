/*
 * Keeps a separate GraphCollection for each pair of vertex and edge types, held in a
 * ServiceContainer keyed by the constructed generic collection type. A collection is created on
 * the first AddOwner for its pair. Remove and lookup return false when none exists yet, so callers
 * must use the same type arguments they added with.
 */
using QuickGraph;
using JalteNia.Assistant.Representation;
using System;
using System.ComponentModel.Design;

namespace JalteNia.Assistant.Representation
{
    public class GraphStore : IGraphStore
    {
        public GraphStore()
        {
        }

        /// <summary>
        /// Because the key is the constructed type, owners added with different type arguments
        /// never see each other, even if their IDs are equal.
        /// </summary>
        ServiceContainer services = new ServiceContainer();

        public bool AddOwner<TVertex, TEdge>(IGraphOwner<TVertex, TEdge> graphOwner)
            where TVertex:IGraphNode where TEdge : IEdge<TVertex>
        {
            var graphCollection = services.GetService(typeof(GraphCollection<TVertex, TEdge>)) as GraphCollection<TVertex, TEdge>;
            if (graphCollection == null)
            {
                graphCollection = new GraphCollection<TVertex, TEdge>();
                // For this concrete class, GetType() equals typeof(GraphCollection<TVertex,
                // TEdge>), so later GetService calls find this instance.
                services.AddService(graphCollection.GetType(), graphCollection);
            }

            // A duplicate ID returns false and leaves the stored owner in place.
            if (graphCollection.Contains(graphOwner.ID))
                return false;

            graphCollection.AddOwner(graphOwner);
            return true;

        }

        public bool RemoveOwner<TVertex, TEdge>(GraphID id)
            where TVertex : IGraphNode
            where TEdge : IEdge<TVertex>
        {
            var graphCollection = services.GetService(typeof(GraphCollection<TVertex, TEdge>)) as GraphCollection<TVertex, TEdge>;
            if (graphCollection == null)
            {
                return false;
            }

            return graphCollection.RemoveOwner(id);
        }

        public bool TryGetOwner<TVertex, TEdge>(GraphID id, out IGraphOwner<TVertex, TEdge> graphOwner)
            where TVertex : IGraphNode
            where TEdge : IEdge<TVertex>
        {
            var graphCollection = services.GetService(typeof(GraphCollection<TVertex, TEdge>)) as GraphCollection<TVertex, TEdge>;
            if (graphCollection == null)
            {
                graphOwner = null;
                return false;
            }

            return graphCollection.TryGetOwner(id, out graphOwner);
        }
    }
}

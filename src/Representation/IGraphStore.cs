/*
 * Contracts for keeping graph owners, fetched by GraphID together with their vertex and edge
 * types, and for builders that produce a graph. Add, remove and lookup each report success as a
 * bool rather than throwing.
 */
using QuickGraph;

namespace JalteNia.Assistant.Representation
{
    public interface IGraphStore
    {
        bool AddOwner<TVertex, TEdge>(IGraphOwner<TVertex, TEdge> graphOwner)
            where TVertex : IGraphNode where TEdge : IEdge<TVertex>;

        bool RemoveOwner<TVertex, TEdge>(GraphID id)
            where TVertex : IGraphNode where TEdge : IEdge<TVertex>;

        bool TryGetOwner<TVertex, TEdge>(GraphID id, out IGraphOwner<TVertex, TEdge> graphOwner)
            where TVertex : IGraphNode where TEdge : IEdge<TVertex>;
    }

    public interface IGraphBuilder<TGraph, TVertex, TEdge> where TEdge : IEdge<TVertex>
    {
        TGraph Build();
    }
}

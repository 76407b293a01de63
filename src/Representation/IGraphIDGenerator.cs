using QuickGraph;

namespace JalteNia.Assistant.Representation {

	/// <summary>
	///   Hands out the IDs under which graphs are kept in the graph store.
	/// </summary>
	public interface IGraphIDGenerator {

		void RegisterGraph<TVertex, TEdge>(IGraphOwner<TVertex, TEdge> owner) where TEdge : IEdge<TVertex>;

		GraphID GenerateID<TVertex, TEdge>(IGraphOwner<TVertex, TEdge> owner) where TEdge : IEdge<TVertex>;
	}



	public interface IEdgeIDGenerator<TVertex, TEdge> where TEdge : IEdge<TVertex> {

		int GenerateID(TEdge edge);
	}



	public interface IObjectIDGenerator<TObject> {

		string GenerateID(TObject obj);
	}
}

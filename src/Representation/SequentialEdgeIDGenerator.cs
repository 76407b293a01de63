using QuickGraph;

namespace JalteNia.Assistant.Representation {
	/// <summary>
	///   An implementation of <c>IEdgeIDGenerator</c> that simply returns monotonically increasing IDs.
	/// </summary>
	/// <typeparam name="TVertex">Vertex type of the involved graph</typeparam>
	/// <typeparam name="TEdge">Edge type of the involved graph</typeparam>
	public class SequentialEdgeIDGenerator<TVertex, TEdge> : IEdgeIDGenerator<TVertex, TEdge>
			where TEdge : IEdge<TVertex> {

		private int nextID = 0;



		public SequentialEdgeIDGenerator() {}



		public SequentialEdgeIDGenerator(int startID) {
			this.nextID = startID;
		}



		public int GenerateID(TEdge edge){
			return ++this.nextID;
		}
	}
}

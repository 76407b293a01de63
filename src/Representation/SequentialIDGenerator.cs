/*
 * Hands out graph IDs counting up from zero, skipping any ID that RegisterGraph has recorded.
 */
using System;
using System.Collections.Generic;
using QuickGraph;

namespace JalteNia.Assistant.Representation {

	/// <summary>
	///   An implementation of <c>IGraphIDGenerator</c> that simply returns monotonically increasing IDs.
	/// </summary>
	public class SequentialIDGenerator : IGraphIDGenerator {

		private HashSet<GraphID> usedIDs = new HashSet<GraphID>();

		private int nextID = 0;



		public SequentialIDGenerator() {}



		void IGraphIDGenerator.RegisterGraph<TVertex,TEdge>(IGraphOwner<TVertex,TEdge> owner){
			this.usedIDs.Add(owner.ID);
		}



		GraphID IGraphIDGenerator.GenerateID<TVertex, TEdge>(IGraphOwner<TVertex, TEdge> owner) {
			GraphID nextID;
			// For example, if IDs 0 and 1 were registered, the first call tries both and returns
			// 2, leaving the counter at 3.
			do{
				nextID = new GraphID( this.nextID );
				this.nextID++;
			} while (this.usedIDs.Contains(nextID));
			return nextID;
		}
	}
}

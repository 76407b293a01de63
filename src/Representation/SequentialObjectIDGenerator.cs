using System;
using QuickGraph;

namespace JalteNia.Assistant.Representation {
	/// <summary>
	///   An implementation of <c>IObjectIDGenerator</c> that simply returns monotonically increasing IDs.
	/// </summary>
	/// <typeparam name="TObject">Type of the objects for which IDs will be generated</typeparam>
	public class SequentialObjectIDGenerator<TObject> : IObjectIDGenerator<TObject> {

		private int nextID = 0;



		public SequentialObjectIDGenerator() {}



		public string GenerateID(TObject obj) {
			return (this.nextID++).ToString();
		}
	}
}

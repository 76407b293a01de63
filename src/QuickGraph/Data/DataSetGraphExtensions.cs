/*
 * Turns a DataSet into a DataSetGraph by running the populator, which fills the new graph in place
 * before it is returned.
 */
namespace QuickGraph.Data
{
	using System.Data;

	public static class DataSetGraphExtensions
	{
		public static DataSetGraph ToGraph( this DataSet ds )
		{
			DataSetGraph graph = new DataSetGraph( ds );

			DataSetGraphPopulatorAlgorithm algorithm =
				new DataSetGraphPopulatorAlgorithm( graph, ds );

			algorithm.Compute();
			return graph;
		}
	}
}

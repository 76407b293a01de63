/*
 * A graph of tables and relation edges that keeps its source DataSet; construction is internal and
 * leaves the graph empty.
 */
namespace QuickGraph.Data
{
	using System.Data;

	public class DataSetGraph : BidirectionalGraph<DataTable, DataRelationEdge>
	{
		private readonly DataSet dataSet;

		internal DataSetGraph( DataSet dataSet )
		{
			this.dataSet = dataSet;
		}

		public DataSet DataSet
		{
			get
			{
				return this.dataSet;
			}
		}
	}
}

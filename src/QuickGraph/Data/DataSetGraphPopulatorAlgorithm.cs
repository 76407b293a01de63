/*
 * Fills a mutable graph from a DataSet: each table in it becomes a vertex and each relation
 * becomes an edge from parent table to child table.
 */
namespace QuickGraph.Data
{
	using System.Data;
	using QuickGraph.Algorithms;

	/// <summary>
	/// An algorithm for building a <see cref="DataSetGraph"/> from
	/// a dataset.
	/// </summary>
	public sealed class DataSetGraphPopulatorAlgorithm :
		AlgorithmBase<IMutableVertexAndEdgeListGraph<DataTable, DataRelationEdge>>
	{
		private readonly DataSet dataSet;

		public DataSetGraphPopulatorAlgorithm(
			IMutableVertexAndEdgeListGraph<DataTable,DataRelationEdge> visitedGraph,
			DataSet dataSet )
			: base( visitedGraph )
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

		protected override void InternalCompute()
		{
			// Tables go in first so that every relation's parent and child are already vertices
			// when its edge is added.
			foreach( DataTable t in this.DataSet.Tables )
				this.VisitedGraph.AddVertex(t);                

			foreach( DataRelation rel in this.DataSet.Relations )
				this.VisitedGraph.AddEdge( new DataRelationEdge( rel ) );
		}
	}
}

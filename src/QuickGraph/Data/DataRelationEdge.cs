/*
 * Makes a DataRelation a graph edge running from its parent table to its child table, both read
 * from the relation on each access.
 */
namespace QuickGraph.Data
{
	using System.Data;

	public sealed class DataRelationEdge : IEdge<DataTable>
	{
		private readonly DataRelation relation;

		public DataRelationEdge( DataRelation relation )
		{
			this.relation = relation;
		}

		public DataRelation Relation
		{
			get
			{
				return this.relation;
			}
		}

		public DataTable Source
		{
			get
			{
				return relation.ParentTable;
			}
		}

		public DataTable Target
		{
			get
			{
				return relation.ChildTable;
			}
		}
	}
}

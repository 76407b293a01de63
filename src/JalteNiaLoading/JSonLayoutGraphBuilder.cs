/*
 * Builds a layout graph from deserialized layout data. FromSerializationData fills the graph, then
 * the graph gets an ID from the shared generator and is registered with the graph store, both
 * taken from the load helpers.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class JSonLayoutGraphBuilder : IGraphBuilder<LayoutGraph, LayoutNode, LayoutGraph.Edge>
	{
		private LayoutSerializationData layoutData;
		private JalteNiaLoadHelpers loadHelpers;

		public JSonLayoutGraphBuilder(LayoutSerializationData data, JalteNiaLoadHelpers loadHelpers)
		{
			layoutData = data;
			this.loadHelpers = loadHelpers;
		}

		public LayoutGraph Build()
		{
			var layoutGraph = new LayoutGraph().FromSerializationData(layoutData, loadHelpers);

			// The generator receives the fully filled graph, since nodes and edges were added
			// first.
			layoutGraph.SetID(loadHelpers.IDGenerator.GenerateID(layoutGraph));
			loadHelpers.GraphStore.AddOwner(layoutGraph);

			return layoutGraph;
		}
	}
}

/*
 * Builds a script graph from deserialized script data, using the script node definitions in the
 * load helpers. It then gives the graph a generated ID and registers it with the graph store, in
 * the same steps as the layout and scene builders.
 */
using QuickGraph;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class JSonScriptGraphBuilder : IGraphBuilder<ScriptGraph, ScriptNode, IEdge<ScriptNode>>
	{
		private ScriptSerializationData scriptData;
		private JalteNiaLoadHelpers loadHelpers;

		public JSonScriptGraphBuilder(ScriptSerializationData data, JalteNiaLoadHelpers loadHelpers)
		{
			scriptData = data;
			this.loadHelpers = loadHelpers;
		}

		public ScriptGraph Build()
		{
			var scriptGraph = new ScriptGraph().FromSerializationData(scriptData, loadHelpers.ScriptNodeDefs);

			scriptGraph.SetID(loadHelpers.IDGenerator.GenerateID(scriptGraph));
			loadHelpers.GraphStore.AddOwner(scriptGraph);

			return scriptGraph;
		}
	}
}

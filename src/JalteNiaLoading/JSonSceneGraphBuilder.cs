/*
 * Builds a scene graph from JSON strings. The root JSON adds the start scene, then the per-scene
 * JSON dictionary is built into the same graph. The result gets a generated ID and is registered
 * with the graph store.
 */
using QuickGraph;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class JSonSceneGraphBuilder : IGraphBuilder<SceneGraph, Scene, IEdge<Scene>>
	{
		private JsonScenarioStrings strings;
		private JalteNiaLoadHelpers loadHelpers;

		public JSonSceneGraphBuilder(JsonScenarioStrings strings, JalteNiaLoadHelpers loadHelpers)
		{
			this.strings = strings;
			this.loadHelpers = loadHelpers;
		}

		public SceneGraph Build()
		{
			var sceneGraph = new SceneGraph().AddStartScene(strings.RootJson).BuildSceneGraph(strings.SceneJson, loadHelpers);

			sceneGraph.SetID(loadHelpers.IDGenerator.GenerateID(sceneGraph));
			loadHelpers.GraphStore.AddOwner(sceneGraph);

			return sceneGraph;
		}
	}
}

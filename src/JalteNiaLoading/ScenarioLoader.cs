using Newtonsoft.Json;

using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class ScenarioLoader
	{
		public Scenario Load(JsonScenarioStrings strings, JalteNiaLoadHelpers loadHelpers)
		{
			// root.json contains scenario metadata and info on starting scene
			var scenario = new Scenario().LoadMetadata(strings.RootJson);

			// need to generate scene graph next
			var sceneGraphBuilder = new JSonSceneGraphBuilder(strings, loadHelpers);
			var sceneGraph = sceneGraphBuilder.Build();
			
			scenario.SceneGraph = sceneGraph.ID;
			return scenario;
		}
	}
}

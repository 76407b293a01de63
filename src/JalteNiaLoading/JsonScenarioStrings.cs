/*
 * Holds the root JSON and the per-scene JSON strings keyed by scene ID.
 */
using System.Collections.Generic;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class JsonScenarioStrings
	{
		public string RootJson { get; set; }
		public IDictionary<string, string> SceneJson { get; set; } = new Dictionary<string, string>();

		public void AddScene(string sceneID, string sceneJson)
		{
			// An existing scene ID is overwritten, not rejected.
			SceneJson[sceneID] = sceneJson;
		}
	}
}

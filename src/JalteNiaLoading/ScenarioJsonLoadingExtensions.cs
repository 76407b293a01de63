/*
 * Copies the Title and Description from root JSON metadata onto a Scenario; the title becomes the
 * scenario ID, and the scenario is returned for chaining.
 */
using Newtonsoft.Json;

using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class ScenarioJsonLoadingExtensions
	{
		public static Scenario LoadMetadata(this Scenario scenario, string rootJsonFile)
		{
			var metaData = JsonConvert.DeserializeObject<ScenarioMetadata>(rootJsonFile);
			scenario.ID = metaData.Title;
			scenario.Description = metaData.Description;
			return scenario;
		}
	}
}

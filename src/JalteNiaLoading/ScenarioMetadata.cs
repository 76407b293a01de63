namespace JalteNia.Assistant.JalteNiaLoading
{
	/// <summary>
	///   The root file of a project: its title, description and the title of its first scene.
	/// </summary>
	public class ScenarioMetadata
	{
		public string Title { get; set; }
		public string Description { get; set; }
		public string StartScene { get; set; }
	}
}

using JalteNia.Assistant.JalteNiaLoading;

namespace JalteNia.Assistant.Loading
{
    public enum LoadStatus { None, InProgress, Loaded, Error }

    public interface IProjectLoader
    {
        string ProjectsFolder { get; set; }

        ProjectLoadStatus LoadProject(string projectName);

        /// <summary>
        /// The project's JSON texts, or null while it is not loaded.
        /// </summary>
        JsonScenarioStrings GetLoadedProject(string projectName);
    }
}

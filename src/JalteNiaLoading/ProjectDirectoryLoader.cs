/*
 * Loads every project folder under the streaming assets path and turns each into a Scenario, all
 * sharing one graph store and ID generator. Start reads the script node definitions from
 * Resources, which each scenario load later needs. LoadProjects starts one asynchronous load per
 * subfolder through the StreamingAssetsProjectLoader and records its status object. Update then
 * polls those statuses each frame: it builds a scenario for each newly loaded project and stops
 * the run on the first error or once nothing is still in progress. The isIdle flag is the run
 * state that LoadProjects, Update, OnComplete, OnError and Clear all share.
 */
using UnityEngine;

using System.IO;
using System.Collections.Generic;
using UnityEngine.Events;
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.Loading;
using Newtonsoft.Json;

namespace JalteNia.Assistant.JalteNiaLoading
{
	[RequireComponent(typeof(StreamingAssetsProjectLoader))]
	public class ProjectDirectoryLoader : MonoBehaviour
	{
		public delegate void CompleteEvent();
		public delegate void ErrorEvent(string error);

		IProjectLoader projectLoader;
		public CompleteEvent Complete;
		public event ErrorEvent ErrorHandler;

		public IGraphStore GraphStore => graphStore;

		[SerializeField]
		private string projectsPath = "NewProjectSystem";
		[SerializeField]
		private string scriptNodeDefsPath = "Definitions/ScriptNodeDefs";

		string BasePath => Application.streamingAssetsPath;

		public string ProjectsFolder
		{
			get => projectsPath;
			set => projectsPath = value;
		}

		IGraphStore graphStore = new GraphStore();
		IGraphIDGenerator graphIDGenerator = new SequentialIDGenerator();
		/// <summary>
		/// Stays null until Start has run, and is passed into every scenario load, so LoadProjects
		/// is meant to be called after Start.
		/// </summary>
		ScriptNodeDefCollection scriptNodeDefs = null;

		public IDictionary<string, Scenario> Scenarios => scenarios;
		Dictionary<string, Scenario> scenarios = new Dictionary<string, Scenario>();
		Dictionary<string, ProjectLoadStatus> loadStatuses = new Dictionary<string, ProjectLoadStatus>();

		ScenarioLoader scenarioLoader = new ScenarioLoader();

		/// <summary>
		/// True when no run is active. Update does nothing while it is set, and LoadProjects
		/// refuses to start while it is clear.
		/// </summary>
		bool isIdle = true;

		public void Awake()
		{
			projectLoader = GetComponent<StreamingAssetsProjectLoader>();
		}

		public void Start()
		{
			Debug.Log("Loading script node definitions...");
			LoadScriptNodeDefs();
		}

		public void Update()
		{
			if( isIdle )
			{
				return;
			}

			// got any projects to load?
			if( loadStatuses.Count == 0 )
			{
				OnError("No projects in " + Path.Combine(BasePath, projectsPath));
				return;
			}

			// check if we are done
			bool allDone = true;
			foreach( var kv in loadStatuses )
			{
				if( kv.Value.Status == LoadStatus.Loaded )
				{
					Debug.Log("Loaded: " + kv.Key);
					OnLoaded(kv.Key);

					// Moving the status to None keeps the next frame from building the same
					// scenario again, and it is the state IsLoaded checks for.
					kv.Value.UpdateStatus(LoadStatus.None);
				}
				else if( kv.Value.Status == LoadStatus.Error )
				{
					Debug.LogError("Loading Error: " + kv.Value.ErrorText);
					OnError(kv.Value.ErrorText);
					// Stopping here leaves any later entries unchecked; OnError has already set
					// the idle flag.
					break;
				}

				// any left to load?!
				if( kv.Value.Status == LoadStatus.InProgress )
				{
					// Only InProgress keeps the run open, so entries in None or Loaded count as
					// finished.
					allDone = false;
				}
			}

			// an error above has already ended the run
			if( allDone && !isIdle )
			{
				OnComplete();
			}
		}

		public void LoadProjects()
		{
			if( !isIdle )
			{
				Debug.LogError("Can't restart - analysis in progress.");
				return;
			}
			// Clear swaps in fresh stores first, so scenarios and graphs from an earlier run are
			// not mixed into this one.
			Clear();
			isIdle = false;

			Debug.Log("Loading projects...");
			
			string projectDir = Path.Combine(BasePath, projectsPath);
			projectLoader.ProjectsFolder = projectsPath;

			try
			{
				// find all projects
				IEnumerable<string> directories = Directory.GetDirectories(projectDir);
				foreach( var dir in directories )
				{
					string project = Path.GetFileName(dir);
					Debug.Log("Loading: " + project);

					// Each folder name becomes the project key. The directory listing cannot yield
					// the same name twice, so the Add below does not collide.
					ProjectLoadStatus status = projectLoader.LoadProject(project);

					// store the status, so we can update it
					// over time from our MonoBehaviour
					loadStatuses.Add(project, status);
				}
			}
			catch( System.Exception exp )
			{
				// A missing or unreadable projects folder ends up here. Any statuses added before
				// the failure stay in the dictionary.
				Debug.LogException(exp);

				// hand over to the error handler
				OnError(exp.Message);
			}
		}

		void LoadScriptNodeDefs()
		{
			TextAsset json = Resources.Load(scriptNodeDefsPath) as TextAsset;

			scriptNodeDefs = JsonConvert.DeserializeObject<ScriptNodeDefCollection>(json.text);
		}

		void OnComplete()
		{
			Debug.Log("All projects loaded.");
			// Idle is set before the callback runs, so a handler can call LoadProjects again
			// without hitting the in-progress guard.
			isIdle = true;

			if( Complete != null )
			{
				Complete.Invoke();
			}
		}

		void OnError(string message)
		{
			Debug.LogError(message);
			isIdle = true;

			if( ErrorHandler != null )
			{
				ErrorHandler.Invoke(message);
			}
		}

		public bool IsComplete()
		{
			// Also returns true before any load has started, and after a run has ended with an
			// error.
			return isIdle;
		}

		public bool IsLoaded(string project)
		{
			if( loadStatuses.TryGetValue(project, out ProjectLoadStatus status) )
			{
				// None is set only by Update, after OnLoaded has run for this project.
				return status.Status == LoadStatus.None;
			}

			return false;
		}

		void OnLoaded(string project)
		{
			// fill the scenario store
			var strings = projectLoader.GetLoadedProject(project);

			// Each project gets new helpers, but they all wrap the same store, ID generator and
			// definitions, so graph IDs keep counting up across projects.
			JalteNiaLoadHelpers loadHelpers = new JalteNiaLoadHelpers(graphStore, graphIDGenerator, scriptNodeDefs);

			try
			{
				Scenario scenario = scenarioLoader.Load(strings, loadHelpers);

				// Keyed by the scenario ID, which comes from the root metadata title rather than
				// the folder name.
				scenarios.Add(scenario.ID, scenario);
			}
			catch( System.Exception exp )
			{
				OnError(exp.Message);
				Debug.LogException(exp);
			}

			Debug.Log("Loaded:" + project);
		}

		public void Clear()
		{
			// Clearing during a run also stops Update from polling it.
			isIdle = true;

			// clear storage entirely
			loadStatuses = new Dictionary<string, ProjectLoadStatus>();
			// New instances replace the old ones, so references already taken through GraphStore
			// or Scenarios keep their old contents.
			graphStore = new GraphStore();
			graphIDGenerator = new SequentialIDGenerator();
			scenarios = new Dictionary<string, Scenario>();
		}
	}
}

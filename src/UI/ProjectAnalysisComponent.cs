/*
 * Runs one load, export and metrics pass for a single named project inside Unity. LoadAndAnalyze
 * claims the isIdle flag and asks the loader to start; Update polls the returned status every
 * frame and, once it reads Loaded, builds the scenario, writes DOT graphs for each scene and
 * starts a metrics collator whose Finished event writes the CSV. Each caught exception or error
 * status during a run, and the final write, sets isIdle back to true and raises the error or
 * finished event, and isIdle is what IsReady reports.
 */
using System;
using UnityEngine;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaLoading;
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Loading;
using Newtonsoft.Json;
using JalteNia.Assistant.Metrics;
using JalteNia.Assistant.JalteNiaSaving;
using System.Collections.Generic;

namespace JalteNia.Assistant.UI
{
	[RequireComponent(typeof(StreamingAssetsProjectLoader))]
	public class ProjectAnalysisComponent : MonoBehaviour
	{

		public delegate void FinishedEvent();
		public delegate void ErrorEvent(string error);

		private IProjectLoader projectLoader;
		/// <summary>
		/// The scenario loader, graph store and ID generator are created once per component and
		/// reused by every run.
		/// </summary>
		private ScenarioLoader scenarioLoader = new ScenarioLoader();

		private IGraphStore graphStore = new GraphStore();
		private IGraphIDGenerator graphIDGenerator = new SequentialIDGenerator();

		private Scenario scenario;

		private ProjectLoadStatus loadStatus;

		private MetricsCollator metricsCollator;
		private ScriptNodeDefCollection scriptNodeDefs = null;

		[SerializeField] private string projectName = null;
		[SerializeField] private string scriptNodeDefsPath = "Definitions/ScriptNodeDefs";
		[SerializeField] private string dotExportFilepath = "";

		[SerializeField] private string metricsExportFilepath = "";

		private bool isIdle = true;//keeps track of whether last analysis is finished

		public ProjectAnalysisComponent()
		{
			InitMetrics ();
		}

		public string RepresentationExportPath
		{
			get
			{
				return dotExportFilepath;
			}

			set
			{
				this.dotExportFilepath = value;
			}
		}

		public string MetricsExportPath
		{
			get {
				return metricsExportFilepath;
			}
			set { 
				this.metricsExportFilepath = value;
			}
		}


		public string ProjectsDirectoryPath
		{
			get
			{
				// Reads the loader found in Awake, so this property needs Awake to have run first.
				return projectLoader.ProjectsFolder;
			}

			set
			{
				projectLoader.ProjectsFolder = value;
			}
		}

		private IDictionary<string, IScenarioMetric> InitMetrics()
		{
			IDictionary<string, IScenarioMetric> metrics = new Dictionary<string, IScenarioMetric>
			{
				{"connected_components", new NumConnectedComponents(graphStore)},
				{"avg_out_degree", new AvgOutDegree(graphStore)},
				{"total_script_nodes", new TotalScriptNodesMetric(graphStore)},
				{"average_script_nodes", new AverageScriptNodesMetric(graphStore)},
				{"total_layout_nodes", new TotalLayoutNodesMetric(graphStore)},
				{"average_layout_nodes", new AverageLayoutNodesMetric(graphStore)},
				{"num_scenes", new NumScenesMetric(graphStore)},
				{"average_num_interaction_points", new AverageNumInteractionPoints(graphStore)},
				{"average_num_choices_per_scene", new AverageNumChoicesPerScene(graphStore)},
				{"num_choices_per_interaction_point", new ChoicesPerInteractionPoint(graphStore)},
				{"feedback_per_interaction_unit", new FeedbackPerInteraction(graphStore)},
				{"feedback_per_choice", new FeedbackPerChoice(graphStore)},
				{"feedback_to_event_ratio", new FeedbackEventRatio(graphStore)},
				{"text_chars_per_dialog_node", new TextPerDialogNode(graphStore)},
				{"average_actions_taken", new AverageActionsTaken(graphStore)},
				{"actions_taken_variance", new ActionsTakenVariance(graphStore)},
				{"average_edges_traversed", new AverageEdgesTraversed(graphStore)},
				{"edges_traversed_variance", new EdgesTraversedVariance(graphStore)},
				{"intra_playthrough_diversity", new IntraPlaythroughDiversity(graphStore)},
				{"global_diversity", new GlobalDiversity(graphStore)},
				{"renewal_rate", new RenewalRate(graphStore)},
				{"choice_range", new ChoiceRange(graphStore)},
				{"choice_frequency", new ChoiceFrequency(graphStore)},
				{"choice_variability", new ChoiceVariability(graphStore)}
			};

			return metrics;
		}

		public void Awake()
		{
			projectLoader = GetComponent<StreamingAssetsProjectLoader>();
		}

		public void Start()
		{
			Debug.Log("Loading...");
			LoadScriptNodeDefs();
		}

		private void LoadScriptNodeDefs()
		{
			// Definitions are read as JSON from a Resources TextAsset; OnLoaded hands them to the
			// load helpers, so a project loaded before Start would get null definitions.
			TextAsset text = (Resources.Load(scriptNodeDefsPath) as TextAsset);

			this.scriptNodeDefs = 
				JsonConvert.DeserializeObject<ScriptNodeDefCollection> (text.text);
		}

		public void Update()
		{
			// loadStatus is null until the first LoadAndAnalyze. Each handled Loaded or Error
			// status is reset to None at once, so a result is acted on in one frame only.
			if (this.loadStatus!= null)
			{
				if (this.loadStatus.Status == LoadStatus.Loaded)
				{
					// isIdle stays false here; the failure exits of OnLoaded or the metrics
					// callback clear it.
					OnLoaded (projectName);
					this.loadStatus.UpdateStatus (LoadStatus.None);
				}
				else if (this.loadStatus.Status == LoadStatus.Error)
				{
					NotifyError("Failed to load project: " + projectName + ": " + loadStatus.ErrorText);
					this.loadStatus.UpdateStatus (LoadStatus.None);
					isIdle = true;
				}
				
			}
		}

		private void OnLoaded (string project)
		{
			JsonScenarioStrings jss = projectLoader.GetLoadedProject (project);

			// The helpers carry this component's graph store and ID generator, so the scenario's
			// graphs go into the same store that export and every metric read afterwards.
			JalteNiaLoadHelpers helpers = new JalteNiaLoadHelpers
				(graphStore, graphIDGenerator, scriptNodeDefs);

			try
			{
				scenario = scenarioLoader.Load(jss, helpers);
			} catch (Exception e)
			{
				Debug.LogException(e);
				// Export and metrics would read no scenario or the last run's, so the run ends here.
				isIdle = true;
				NotifyError ("Failed to load project: " + project + ": " + e.Message);
				return;
			}

			Debug.Log ("Loaded:" + project);

			//Export dot files
			try
			{
				// Export comes before metrics, and a failed export ends the run without computing
				// any.
				ExportGraphs ();
			}
			catch (Exception e)
			{
				isIdle = true;
				NotifyError ("Could not write representation graphs: " + e.Message);
				return;
			}


			try
			{
				// On success isIdle stays false until OnMetricsFinished runs.
				AnalyzeMetrics ();
			}
			catch (Exception e)
			{
				// Freed here too, or Update would run OnLoaded again on every frame.
				isIdle = true;
				NotifyError ("Could not compute metrics: " + e.Message);
			}
		}
			

		private void AnalyzeMetrics ()
		{
			// A fresh metric set and collator per run means the Finished handler and Results below
			// belong to this run alone.
			var metrics = InitMetrics ();

			metricsCollator = new MetricsCollator ();

			foreach(var pair in metrics) {
				metricsCollator.RegisterMetric (pair.Key, pair.Value);
			}
				
			metricsCollator.Finished += OnMetricsFinished;
			metricsCollator.Run (this.scenario);
		}


		private void ExportGraphs ()
		{
			// An ID of ' My Scene ' gives My-Scene: the ends are trimmed, then each remaining
			// space becomes a hyphen; every scene's exporters get this one name.
			string filename = scenario.ID.Trim().Replace (" ", "-");
			SceneGraph sceneGraph = scenario.GetSceneGraph (graphStore);

			foreach (Scene scene in sceneGraph.GetScenes()) {

				//Layout/Interaction map
				InteractionMap interactionMap = scene.GetInteractionMap (graphStore);
				var interactionMapExporter = new InteractionMapToDotExporter (dotExportFilepath, filename, interactionMap);
				interactionMapExporter.Compute ();


				//Script graph
				ScriptGraph scriptGraph = scene.GetScriptGraph (graphStore);
				var scriptGraphExporter = new ScriptGraphToDotExporter (dotExportFilepath, filename, scriptGraph);
				scriptGraphExporter.Compute ();
			}
		}

		private void OnMetricsFinished ()
		{
			try {
				var writer = new MetricsCSVWriter ();
				// The writer takes a map from scenario ID to results; here it has the single entry
				// for this run.
				writer.Write (metricsExportFilepath, new Dictionary<string, MetricResultsCollection>
				              {
					{scenario.ID, metricsCollator.Results}
				});
			} catch (Exception e) {
				isIdle = true;
				NotifyError ("Could not write results: " + e.Message);
				return;
			}

			// Idle is restored before the finished event, so a listener may start the next run
			// from inside its handler.
			isIdle = true;
			NotifyFinished ();
		}

		public event FinishedEvent FinishedEventHandler;
		public event ErrorEvent ErrorEventHandler;

		/// <summary>
		/// Both notifiers skip raising when the event has no subscribers.
		/// </summary>
		private void NotifyFinished()
		{
			if (FinishedEventHandler != null)
			{
				FinishedEventHandler();
			}
		}

		private void NotifyError(string error)
		{
			if (ErrorEventHandler != null)
			{
				ErrorEventHandler (error);
			}
		}

		/// <summary>
		/// Only stores the name; it takes effect at the next LoadAndAnalyze and appears in that
		/// run's error messages.
		/// </summary>
		public void SetProject(string project)
		{
			projectName = project;
		}
			

		public void LoadAndAnalyze()
		{
			// A call while busy is rejected through the error event and leaves isIdle false, so
			// the running pass is unaffected.
			if (!isIdle)
			{
				Debug.LogError ("Error: cannot analyze a new project - already in progress.");
				NotifyError("Analysis already in progress.");
				return;
			}

			isIdle = false;

			try
			{
				// The loader can report Error straight away, ending the run here; otherwise Update
				// picks up the status in later frames.
				this.loadStatus = projectLoader.LoadProject(projectName);

				if (this.loadStatus.Status == LoadStatus.Error)
				{
					NotifyError("Failed to load project: " + projectName + ": " + loadStatus.ErrorText);
					isIdle = true;
				}
				//Load handled by event, so nothing up in return.
			}
			catch (Exception e)
			{
				NotifyError ("Failed to load project: " + projectName + ": " + e.Message);
				Debug.LogException (e);
				isIdle = true;
			}
		}

		public bool IsReady ()
		{
			return isIdle;
		}

	}
}

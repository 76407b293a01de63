/*
 * Analyzes every scenario the sibling directory loader holds and writes all their metrics to one
 * CSV. Analyze claims the isIdle flag and starts the load; the loader's Complete event starts a
 * multi-scenario analyzer over the loaded scenarios, and the analyzer's Finished event writes the
 * file, then clears isIdle and raises the finished handler. Loader errors and a failed write both
 * go through OnError, which clears isIdle and raises the error event.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using JalteNia.Assistant.Metrics;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaLoading;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.UI
{
	[RequireComponent(typeof(ProjectDirectoryLoader))] 
	public class ScenarioDirectoryAnalyzerComponent : MonoBehaviour
	{
		[SerializeField]
		private string metricsOutputPath;

		private ProjectDirectoryLoader loader;
		private MultiScenarioMetricsAnalyzer analyzer;

		private IDictionary<string, IScenarioMetric> metrics;

		private bool isIdle = true;

		public ScenarioDirectoryAnalyzerComponent ()
		{
		}



		public string MetricsExportPath {
			get {
				return this.metricsOutputPath;
			}

			set {
				this.metricsOutputPath = value;
			}
		}

		public string ProjectsDirectoryPath
		{
			get
			{
				return loader.ProjectsFolder;
			}
			set
			{
				loader.ProjectsFolder = value;
			}
		}

		/// <summary>
		/// Metrics are handed the loader's store instead of one owned by this component.
		/// </summary>
		private IGraphStore GraphStore
		{
			get
			{
				return loader.GraphStore;
			}
		}

		public delegate void ErrorEvent(string error);

		/// <summary>
		/// A public delegate field, not an event, so assigning to it with = replaces any earlier
		/// subscriber.
		/// </summary>
		public MetricsFinishedEvent AnalysisFinishedHandler;

		public event ErrorEvent ErrorEventHandler;

		private IDictionary<string, IScenarioMetric> InitMetrics()
		{
			IDictionary<string, IScenarioMetric> metrics = new Dictionary<string, IScenarioMetric>
			{
				{"connected_components", new NumConnectedComponents(GraphStore)},
				{"avg_out_degree", new AvgOutDegree(GraphStore)},
				{"total_script_nodes", new TotalScriptNodesMetric(GraphStore)},
				{"average_script_nodes", new AverageScriptNodesMetric(GraphStore)},
				{"total_layout_nodes", new TotalLayoutNodesMetric(GraphStore)},
				{"average_layout_nodes", new AverageLayoutNodesMetric(GraphStore)},
				{"num_scenes", new NumScenesMetric(GraphStore)},
				{"average_num_interaction_points", new AverageNumInteractionPoints(GraphStore)},
				{"average_num_choices_per_scene", new AverageNumChoicesPerScene(GraphStore)},
				{"num_choices_per_interaction_point", new ChoicesPerInteractionPoint(GraphStore)},
				{"feedback_per_interaction_unit", new FeedbackPerInteraction(GraphStore)},
				{"feedback_per_choice", new FeedbackPerChoice(GraphStore)},
				{"feedback_to_event_ratio", new FeedbackEventRatio(GraphStore)},
				{"text_chars_per_dialog_node", new TextPerDialogNode(GraphStore)},
				{"average_actions_taken", new AverageActionsTaken(GraphStore)},
				{"actions_taken_variance", new ActionsTakenVariance(GraphStore)},
				{"average_edges_traversed", new AverageEdgesTraversed(GraphStore)},
				{"edges_traversed_variance", new EdgesTraversedVariance(GraphStore)},
				{"intra_playthrough_diversity", new IntraPlaythroughDiversity(GraphStore)},
				{"global_diversity", new GlobalDiversity(GraphStore)},
				{"renewal_rate", new RenewalRate(GraphStore)},
				{"choice_range", new ChoiceRange(GraphStore)},
				{"choice_frequency", new ChoiceFrequency(GraphStore)},
				{"choice_variability", new ChoiceVariability(GraphStore)}
			};

			return metrics;
		}

		public void Awake()
		{
			loader = GetComponent<ProjectDirectoryLoader>();
			// Handlers are attached once here and serve every later Analyze call.
			loader.Complete += OnLoaded;
			loader.ErrorHandler += OnError;
		}

		public void Start()
		{
		}


		private void OnLoaded()
		{
			// The analyzer receives a factory instead of a metric set, so it can ask InitMetrics
			// for a fresh set whenever it needs one.
			analyzer = new MultiScenarioMetricsAnalyzer (
				delegate 
				{
					return InitMetrics();
				} );

			analyzer.Finished += OnAnalysisFinished;

			Debug.Log ("Analyzing metrics!");
			// Runs over whatever scenarios the loader holds after its Complete event.
			analyzer.AnalyzeMetrics (loader.Scenarios.Values);
		}

		private void OnAnalysisFinished()
		{

			Debug.Log ("Done analyzing - saving metrics.");
			try
			{
				var writer = new MetricsCSVWriter();
				writer.Write (metricsOutputPath, analyzer.Results);
			}
			catch (Exception e)
			{
				// A failed write goes through OnError, which clears isIdle; the finished handler
				// is not raised and the Finished subscription stays.
				OnError ("Could not write results: " + e.Message);
				return;
			}

			// Each load makes a new analyzer, so this detaches the handler from the one just
			// finished.
			analyzer.Finished -= OnAnalysisFinished;

			Debug.Log ("Metrics saving finished!");

			//Do after file save to prevent race conditions
			isIdle = true;
			NotifyFinished ();
		}

		//Restore idle status and notify subscribers on error.
		private void OnError(string message)
		{
			isIdle = true;
			NotifyError (message);
		}

		private void NotifyFinished()
		{
			if (AnalysisFinishedHandler != null) {
				AnalysisFinishedHandler ();
			}
		}

		private void NotifyError(string message)
		{
			if (ErrorEventHandler != null) {
				ErrorEventHandler (message);
			}
		}

		//Analyze all scenarios in a directory.
		public void Analyze()
		{
			// A call while busy is only logged; unlike the single-project component, no error
			// event is raised.
			if (!isIdle) 
			{
				Debug.LogError ("Analysis already in progress. Can't start again.");
				return;
			}

			isIdle = false;
			loader.LoadProjects ();
		}
	}
}

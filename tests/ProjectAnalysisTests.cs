/*
 * Exercises the single-project analysis component, the interaction map built from the Harbour
 * sample, and single metrics. Component tests wire a finish flag and an error list, start a run
 * and step frames until IsReady. Scene tests type paths into the UI fields and click the
 * controller. Metric tests load a project through Frames.Load into a fresh GraphStore and take
 * each result from CalculationFinished. Failing runs are expected to give exactly one error and no
 * finish.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using JalteNia.Assistant.Example;
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Metrics;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.UI;
using UnityEngine;
using Xunit;

namespace JalteNia.Assistant.Tests
{
    public class ProjectAnalysisTests
    {
        /// <summary>
        /// These are the CSV columns after "scenario", in order, and the directory tests reuse the
        /// list. There are 24 names, the same as the count of numeric fields asserted in a row.
        /// </summary>
        public static readonly string[] MetricNames =
        {
            "connected_components", "avg_out_degree", "total_script_nodes", "average_script_nodes",
            "total_layout_nodes", "average_layout_nodes", "num_scenes", "average_num_interaction_points",
            "average_num_choices_per_scene", "num_choices_per_interaction_point", "feedback_per_interaction_unit",
            "feedback_per_choice", "feedback_to_event_ratio", "text_chars_per_dialog_node", "average_actions_taken",
            "actions_taken_variance", "average_edges_traversed", "edges_traversed_variance",
            "intra_playthrough_diversity", "global_diversity", "renewal_rate", "choice_range", "choice_frequency",
            "choice_variability"
        };

        readonly List<string> errors = new List<string>();
        bool finished;

        /// <summary>
        /// projects defaults to the sample folder, while graphs and metrics receive the DOT files
        /// and the CSV. The frame run before returning lets the component start before a test sets
        /// a project.
        /// </summary>
        ProjectAnalysisComponent NewAnalyzer(string graphs, string metrics, string projects = null)
        {
            var analyzer = new GameObject().AddComponent<ProjectAnalysisComponent>();
            analyzer.ProjectsDirectoryPath = projects ?? Frames.Projects;
            analyzer.RepresentationExportPath = graphs;
            analyzer.MetricsExportPath = metrics;
            analyzer.FinishedEventHandler += () => finished = true;
            analyzer.ErrorEventHandler += error => errors.Add(error);
            MonoBehaviour.RunFrame();
            return analyzer;
        }

        /// <summary>
        /// IsReady is also true after a failed run, because the error tests wait on it too and
        /// their wait succeeds.
        /// </summary>
        void Analyze(ProjectAnalysisComponent analyzer, string project)
        {
            analyzer.SetProject(project);
            analyzer.LoadAndAnalyze();
            Frames.RunUntil(analyzer.IsReady);
        }

        [Fact]
        public void ProjectGivesDotGraphsAndMetricsRow()
        {
            string graphs = Frames.NewFolder(), metrics = Frames.NewFolder();
            var culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma. A separator like that inside a value
            // would split it across CSV fields and break the count of 24 parseable values below.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Analyze(NewAnalyzer(graphs, metrics), "Harbour");
            }
            finally
            {
                // Culture is restored in finally so a failure cannot leave de-DE set for later
                // tests, which Frames makes run one at a time in the same process.
                CultureInfo.CurrentCulture = culture;
            }

            Assert.True(finished);
            Assert.Empty(errors);
            var lines = File.ReadAllLines(Path.Combine(metrics, "MetricsResults.csv")).Where(line => line != "").ToArray();
            Assert.Equal("scenario," + string.Join(",", MetricNames) + ",", lines[0]);
            Assert.Equal(2, lines.Length);
            var row = lines[1].Split(',');
            Assert.Equal("Harbour Tale", row[0]);
            // The header and row both end with a comma, so a row splits into 26 fields: the name,
            // 24 values, and an empty last field that fails TryParse.
            Assert.Equal(24, row.Skip(1).Count(value => double.TryParse(value, out _)));

            var dotFiles = Directory.GetFiles(graphs).Select(File.ReadAllText).ToArray();
            // Harbour gives four DOT files, whose labels must be HTML-like (label=<…>) rather than
            // quoted strings. Each content check accepts either of two label wordings.
            Assert.Equal(4, dotFiles.Length);
            Assert.All(dotFiles, dot => Assert.Contains("label=<", dot));
            Assert.All(dotFiles, dot => Assert.DoesNotContain("label=\"<", dot));
            Assert.Equal(2, dotFiles.Count(dot => dot.Contains("Script: 6 - event") || dot.Contains("6: event")));
            Assert.Equal(2, dotFiles.Count(dot => dot.Contains("The lamp turns.") || dot.Contains("Script: 2 - end")));
        }

        [Fact]
        public void PathFieldsSetWhereTheRunWrites()
        {
            var scene = new AnalyzerScene();
            MonoBehaviour.RunFrame();
            string graphs = Frames.NewFolder(), metrics = Frames.NewFolder();
            AnalyzerScene.Type(scene.ProjectsField, Frames.Projects);
            AnalyzerScene.Type(scene.GraphsField, graphs);
            AnalyzerScene.Type(scene.MetricsField, metrics);
            Assert.Equal(Frames.Projects, scene.ProjectAnalyzer.ProjectsDirectoryPath);
            Assert.Equal(graphs, scene.ProjectAnalyzer.RepresentationExportPath);
            Assert.Equal(metrics, scene.ProjectAnalyzer.MetricsExportPath);

            scene.ProjectController.SetProject("Orchard");
            scene.ProjectController.OnClick();
            // The button is disabled on the click itself, before any frame has run.
            Assert.False(scene.ProjectButton.enabled);
            Frames.RunUntil(() => scene.ProjectButton.enabled);

            Assert.Equal("Finished!", scene.Status.text);
            Assert.True(File.Exists(Path.Combine(metrics, "MetricsResults.csv")));
            // The file names start with the project title, with its space turned into a hyphen:
            // "Orchard Walk" becomes "Orchard-Walk-".
            Assert.Equal(4, Directory.GetFiles(graphs, "Orchard-Walk-*.dot").Length);
        }

        [Fact]
        public void MissingProjectEndsWithLoadError()
        {
            Analyze(NewAnalyzer(Frames.NewFolder(), Frames.NewFolder()), "Nowhere");

            Assert.False(finished);
            // The error reads "Failed to load project: " + name + ": " + cause.
            Assert.StartsWith("Failed to load project: Nowhere: ", Assert.Single(errors));

            // One folder holds both faulty copies. The dangling link should give a "Could not read
            // " cause and the truncated JSON an "Unexpected end" cause.
            var projects = Frames.NewProjects(("Gone", Frames.LoseBarn), ("Bad", Frames.BreakBarn));
            foreach (var (project, cause) in new[] { ("Gone", "Could not read "), ("Bad", "Unexpected end") })
            {
                errors.Clear();
                Analyze(NewAnalyzer(Frames.NewFolder(), Frames.NewFolder(), projects), project);
                Assert.False(finished);
                Assert.StartsWith("Failed to load project: " + project + ": " + cause, Assert.Single(errors));
            }
        }

        [Fact]
        public void SceneWithoutEdgesIsPlayedThrough()
        {
            // This replaces the barn scene with a single action node whose next is -1, so the
            // scene has no edges, and the run must still finish cleanly.
            var projects = Frames.NewProjects(("Still", project => File.WriteAllText(Path.Combine(project, "02_barn.json"),
                "{ \"scene\": { \"id\": 2, \"name\": \"barn\", \"title\": \"Barn\", \"layoutObjects\": [] }, \"dictNodes\": { \"0\": { \"type\": \"action\", \"next\": -1 } } }")));
            Analyze(NewAnalyzer(Frames.NewFolder(), Frames.NewFolder(), projects), "Still");

            Assert.Empty(errors);
            Assert.True(finished);
        }

        [Fact]
        public void MissingGraphsFolderEndsWithWriteError()
        {
            var metrics = Frames.NewFolder();
            // The graphs path does not exist. The run has to stop at the graph write with one
            // error, leaving no CSV behind.
            Analyze(NewAnalyzer(Path.Combine(metrics, "missing"), metrics), "Harbour");

            Assert.StartsWith("Could not write representation graphs", Assert.Single(errors));
            Assert.False(File.Exists(Path.Combine(metrics, "MetricsResults.csv")));
        }

        [Fact]
        public void SecondRunWhileLoadingIsRefused()
        {
            var analyzer = NewAnalyzer(Frames.NewFolder(), Frames.NewFolder());
            analyzer.SetProject("Harbour");
            analyzer.LoadAndAnalyze();
            // The second call comes before any frame, while the first run is loading. It only adds
            // the refusal error, and the first run still finishes.
            analyzer.LoadAndAnalyze();
            Assert.Equal("Analysis already in progress.", Assert.Single(errors));

            Frames.RunUntil(analyzer.IsReady);
            Assert.True(finished);
        }

        [Fact]
        public void ClickWithoutProjectNameShowsRedError()
        {
            var scene = new AnalyzerScene();
            MonoBehaviour.RunFrame();

            // SetProject was never called, so the error shows at once in red and the button stays
            // enabled.
            scene.ProjectController.OnClick();

            Assert.Equal("No project name specified!", scene.Status.text);
            Assert.Equal(Color.red, scene.Status.color);
            Assert.True(scene.ProjectButton.enabled);
        }

        /// <summary>
        /// This returns the one non-End node built from the given start script and type. Single
        /// throws if none or several match, which fails the test.
        /// </summary>
        static InteractionNode Built(InteractionMap map, string scriptID, string scriptType)
        {
            return map.Graph.Vertices.Single(node => node.GetProperty<StringProperty>("start_script_id").Val == scriptID
                && node.GetProperty<StringProperty>("script_type").Val == scriptType
                && node.NodeType != InteractionNode.Type.End);
        }

        [Fact]
        public void InteractionMapFollowsTheScriptRules()
        {
            var store = new GraphStore();
            var quay = Frames.Load("Harbour", store).GetSceneGraph(store).Root;
            var map = quay.GetInteractionMap(store);

            // There must be exactly one choice-type interaction point. It needs one Direct in-edge
            // from the node built from script 2 and three Choice out-edges.
            var point = map.Graph.Vertices.Single(node => node.NodeType == InteractionNode.Type.InteractionPoint
                && node.GetProperty<StringProperty>("script_type").Val == "choice");
            var text = map.Graph.InEdges(point).Single();
            Assert.Equal(InteractionEdge.Type.Direct, text.EdgeType);
            Assert.Equal("2", text.Source.GetProperty<StringProperty>("start_script_id").Val);
            Assert.Equal(3, map.Graph.OutEdges(point).Count(edge => edge.EdgeType == InteractionEdge.Type.Choice));

            // The if script 3 becomes an Event node, and script 4 produces no node at all.
            Assert.Equal(InteractionNode.Type.Event, Built(map, "3", "if").NodeType);
            Assert.DoesNotContain(map.Graph.Vertices, node => node.GetProperty<StringProperty>("start_script_id").Val == "4");

            // The dialogue node from script 7 has only an Indirect edge, and it leads to the very
            // node built from event script 6.
            var eventPoint = Built(map, "6", "event");
            var fog = Built(map, "7", "dialogue");
            var indirect = map.Graph.OutEdges(fog).Single();
            Assert.Equal(InteractionEdge.Type.Indirect, indirect.EdgeType);
            Assert.Same(eventPoint, indirect.Target);

            Assert.Single(map.FindEndNodes());

            // The choice point counts itself among its interaction units, while the event node
            // feeding it has none.
            Assert.Contains(point.ID, point.InteractionUnits);
            Assert.Equal(InteractionNode.Type.Feedback, fog.NodeType);
            Assert.Empty(text.Source.InteractionUnits);
            Assert.Equal(InteractionNode.Type.Event, text.Source.NodeType);
        }

        [Fact]
        public void RatioWithZeroDenominatorDividesByOne()
        {
            var store = new GraphStore();
            var scenario = Frames.Load("Orchard", store);
            var metric = new FeedbackPerChoice(store);
            // The value starts as NaN, so the assert also fails if the event is never raised. The
            // expected 0 means a zero denominator yields 0, not NaN or infinity.
            double feedback = double.NaN;
            metric.CalculationFinished += result => feedback = result;

            metric.Calculate(scenario);

            Assert.Equal(0, feedback);
        }

        /// <summary>
        /// This runs one metric twice on the same scenario and gathers every CalculationFinished
        /// value. Two equal entries show the second run does not build on the first run's totals.
        /// </summary>
        static double[] CalculateTwice(IScenarioMetric metric, Scenario scenario)
        {
            var results = new List<double>();
            metric.CalculationFinished += results.Add;
            metric.Calculate(scenario);
            metric.Calculate(scenario);
            return results.ToArray();
        }

        [Fact]
        public void EachCalculationFinishesWithItsOwnResult()
        {
            var orchardStore = new GraphStore();
            var orchard = Frames.Load("Orchard", orchardStore);
            // On Orchard each run gives 4 edges traversed and a variance of 0, checked to 6
            // decimal places.
            Assert.All(CalculateTwice(new AverageEdgesTraversed(orchardStore), orchard), edges => Assert.Equal(4, edges, 6));
            Assert.All(CalculateTwice(new EdgesTraversedVariance(orchardStore), orchard), variance => Assert.Equal(0, variance, 6));

            var harbourStore = new GraphStore();
            var harbour = Frames.Load("Harbour", harbourStore);
            // On Harbour, feedback per choice is 0.25 on both runs.
            Assert.Equal(new[] { 0.25, 0.25 }, CalculateTwice(new FeedbackPerChoice(harbourStore), harbour));
            Assert.All(CalculateTwice(new ActionsTakenVariance(harbourStore), harbour), variance => Assert.InRange(variance, 0, 1));

            // A scene graph with ID 0 and no root scene still gives an average of 0 script nodes,
            // twice, rather than failing.
            var store = new GraphStore();
            var sceneGraph = new SceneGraph();
            sceneGraph.SetID(new GraphID(0));
            store.AddOwner(sceneGraph);
            Assert.Equal(new[] { 0.0, 0.0 }, CalculateTwice(new AverageScriptNodesMetric(store), new Scenario { ID = "empty", SceneGraph = sceneGraph.ID }));
        }

        [Fact]
        public void PlaythroughsGoOnToTheNextScene()
        {
            var store = new GraphStore();
            var scenario = Frames.Load("Orchard", store);
            var metric = new AverageEdgesTraversed(store);
            double edges = 0;
            metric.CalculationFinished += result => edges = result;

            metric.Calculate(scenario);

            // A single calculation on Orchard must also give 4 edges traversed.
            Assert.Equal(4, edges, 6);
        }
    }
}

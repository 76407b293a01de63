using System.Collections.Generic;
using System.IO;
using System.Linq;
using AssemblyCSharp;
using JalteNia.Assistant.Example;
using JalteNia.Assistant.UI;
using UnityEngine;
using Xunit;

namespace JalteNia.Assistant.Tests
{
    public class DirectoryAnalysisTests
    {
        readonly List<string> errors = new List<string>();
        bool finished;

        void Analyze(string projects, string metrics)
        {
            var analyzer = new GameObject().AddComponent<ScenarioDirectoryAnalyzerComponent>();
            analyzer.ProjectsDirectoryPath = projects;
            analyzer.MetricsExportPath = metrics;
            analyzer.AnalysisFinishedHandler += () => finished = true;
            analyzer.ErrorEventHandler += error => errors.Add(error);
            // One frame runs between setup and Analyze, so the request comes after the component's
            // first frame, as it would after a scene starts.
            MonoBehaviour.RunFrame();

            analyzer.Analyze();
            // The wait also stops on the first error, so a failing run ends the loop rather than
            // exhausting the 200 frames that Frames.RunUntil asserts on.
            Frames.RunUntil(() => finished || errors.Any());
        }

        [Fact]
        public void FolderGivesAMetricsRowPerProject()
        {
            var metrics = Frames.NewFolder();
            Analyze(Frames.Projects, metrics);

            Assert.Empty(errors);
            // Blank lines are dropped first, so lines[0] is the header and each later line is one
            // project row.
            var lines = File.ReadAllLines(Path.Combine(metrics, "MetricsResults.csv")).Where(line => line != "").ToArray();
            Assert.Equal("scenario," + string.Join(",", ProjectAnalysisTests.MetricNames) + ",", lines[0]);
            // The names are sorted because the test does not fix the row order.
            Assert.Equal(new[] { "Harbour Tale", "Orchard Walk" }, lines.Skip(1).Select(line => line.Split(',')[0]).OrderBy(name => name));
        }

        [Fact]
        public void EmptyOrFailingFolderEndsWithTheErrorAlone()
        {
            Analyze(Frames.NewFolder(), Frames.NewFolder());
            Assert.StartsWith("No projects in ", Assert.Single(errors));

            foreach (var fault in new System.Action<string>[] { Frames.BreakBarn, Frames.LoseBarn })
            {
                errors.Clear();
                // Each pass has one good copy and one broken copy, and a single bad project must
                // end the run with one error and no finish. finished is never reset, so the
                // empty-folder call above must also have left it false.
                Analyze(Frames.NewProjects(("Fine", null), ("Broken", fault)), Frames.NewFolder());
                Assert.False(finished);
                Assert.Single(errors);
            }
        }

        [Fact]
        public void MissingMetricsFolderEndsWithWriteError()
        {
            // Only the metrics path is a subfolder that was never created, so reading the projects
            // succeeds and writing the results fails.
            Analyze(Frames.Projects, Path.Combine(Frames.NewFolder(), "missing"));

            Assert.False(finished);
            Assert.StartsWith("Could not write results", Assert.Single(errors));
        }

        [Fact]
        public void MissingProjectsFolderShowsRedError()
        {
            var scene = new AnalyzerScene();
            MonoBehaviour.RunFrame();
            AnalyzerScene.Type(scene.DirectoryProjectsField, Path.Combine(Frames.NewFolder(), "missing"));
            AnalyzerScene.Type(scene.DirectoryMetricsField, Frames.NewFolder());

            scene.DirectoryController.OnClick();
            // The button being enabled again marks the end of the run here.
            Frames.RunUntil(() => scene.DirectoryButton.enabled);

            Assert.Contains("missing", scene.Status.text);
            Assert.Equal(Color.red, scene.Status.color);
        }

        [Fact]
        public void CloseQuitsTheApplication()
        {
            bool quit = false;
            Application.quitting += () => quit = true;

            new GameObject().AddComponent<CloseButtonController>().OnClick();

            Assert.True(quit);
        }
    }
}

/*
 * Links a button, a status text and two path fields to a directory analyzer component. Start
 * subscribes to the analyzer's finish and error events. It also fills each path field from the
 * analyzer's current value and then sends later path edits back to it. A click disables the button
 * and starts the analysis. The finish or error handler enables the button again, so it stays off
 * until one of them fires.
 */
using JalteNia.Assistant.Metrics;
using JalteNia.Assistant.Representation;
using UnityEngine;
using UnityEngine.UI;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.UI {
    public class AnalyzeDirectoryController : MonoBehaviour {

        public AnalyzeDirectoryController() {
        }

        public void Start () {
            // Each wiring step is skipped when its serialized reference is left unset.
            if (null != this.analyzer) {
                analyzer.AnalysisFinishedHandler += OnAnalysisFinished;
                analyzer.ErrorEventHandler += OnAnalysisError;
            }

            if (null != this.metricsExportPathController) {
                if (null != this.analyzer) {
                    this.metricsExportPathController.FilePath = this.analyzer.MetricsExportPath;
                }
                this.metricsExportPathController.PathUpdatedListener += OnMetricsExportPathUpdated;
            }

            if (null != this.projectsDirectoryPathController) {
                if (null != this.analyzer) {
                    this.projectsDirectoryPathController.FilePath = this.analyzer.ProjectsDirectoryPath;
                }
                this.projectsDirectoryPathController.PathUpdatedListener += OnProjectsDirectoryPathUpdated;
            }
        }

        public void OnClick () {
            // A missing analyzer is reported through the error handler, which also leaves the
            // button enabled.
            if (null == this.analyzer) {
                OnAnalysisError("Project analysis controller has no associated analysis component!");
                return;
            }

            // Turning off the Button component blocks more clicks until a finish or error event
            // turns it back on.
            button.enabled = false;
            statusText.DisplayMessage("Analyzing projects...");
            analyzer.Analyze();
        }

        void OnAnalysisFinished () {
            statusText.DisplayMessage("Finished!");
            button.enabled = true;
        }

        void OnAnalysisError (string error) {
            statusText.DisplayError(error);
            button.enabled = true;
        }

        void OnMetricsExportPathUpdated (string exportPath) {
            this.analyzer.MetricsExportPath = exportPath;
        }

        void OnProjectsDirectoryPathUpdated (string projectsPath) {
            this.analyzer.ProjectsDirectoryPath = projectsPath;
        }

        [SerializeField] Button button;
        [SerializeField] StatusTextController statusText;
        [SerializeField] PathController metricsExportPathController;
        [SerializeField] PathController projectsDirectoryPathController;
        [SerializeField] ScenarioDirectoryAnalyzerComponent analyzer = null;

    }
}

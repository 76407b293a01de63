/*
 * Runs analysis of one named project from a button, reports progress through a status text and
 * keeps three path fields in step with a project analysis component. Start subscribes to the
 * analyzer's finish and error events. It also fills the representation export, metrics export and
 * projects directory fields from the analyzer and then sends later edits back. A click checks for
 * an analyzer and a project name, disables the button, passes the name on and runs loading and
 * analysis. The finish or error event enables the button again.
 */
using UnityEngine;
using UnityEngine.UI;

namespace JalteNia.Assistant.UI {
    public class AnalyzeProjectController : MonoBehaviour {

        public AnalyzeProjectController() {
        }

        /// <summary>
        /// Only stores the name, which reaches the analyzer on the next click, so changing it later
        /// does not affect a run already started.
        /// </summary>
        public void SetProject(string project) {
            projectName = project;
        }

        public void Start () {
            if (null != this.analyzer) {
                analyzer.FinishedEventHandler += OnAnalysisFinished;
                analyzer.ErrorEventHandler += OnAnalysisError;
            }

            if (null != this.representationExportPathController) {
                if (null != this.analyzer) {
                    this.representationExportPathController.FilePath = this.analyzer.RepresentationExportPath;
                }
                this.representationExportPathController.PathUpdatedListener += OnRepresentationExportPathUpdated;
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
            // Both guard failures go through the error handler, so the button stays enabled and
            // the analyzer is not called.
            if (null == this.analyzer) {
                OnAnalysisError("Project analysis controller has no associated analysis component!");
                return;
            }

            // Null and empty names are rejected here before the button is disabled.
            if  (string.IsNullOrEmpty(projectName)) {
                OnAnalysisError("No project name specified!");
                return;
            }

            button.enabled = false;
            statusText.DisplayMessage("Analyzing project: " + projectName + " ...");

            // The name is passed on every click just before LoadAndAnalyze, so the analyzer always
            // gets the name that was current when the button was clicked.
            analyzer.SetProject(projectName);
            analyzer.LoadAndAnalyze();
        }

        void OnAnalysisFinished () {
            statusText.DisplayMessage("Finished!");
            button.enabled = true;
        }

        void OnAnalysisError (string error) {
            statusText.DisplayError(error);
            button.enabled = true;
        }

        void OnRepresentationExportPathUpdated (string exportPath) {
            this.analyzer.RepresentationExportPath = exportPath;
        }

        void OnMetricsExportPathUpdated (string exportPath) {
            this.analyzer.MetricsExportPath = exportPath;
        }

        void OnProjectsDirectoryPathUpdated (string projectsPath) {
            this.analyzer.ProjectsDirectoryPath = projectsPath;
        }

        [SerializeField] Button button;
        [SerializeField] StatusTextController statusText;
        [SerializeField] PathController representationExportPathController;
        [SerializeField] PathController metricsExportPathController;
        [SerializeField] PathController projectsDirectoryPathController;

        [SerializeField] ProjectAnalysisComponent analyzer = null;

        /// <summary>
        /// Null until SetProject is called, and a click in that state reports an error instead of
        /// starting analysis.
        /// </summary>
        string projectName;
    }
}

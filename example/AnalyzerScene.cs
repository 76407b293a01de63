/*
 * Builds the analyzer's scene in code. It creates two analyzer components, one status text with
 * its StatusTextController, and a project panel and a directory panel, each with a button and a
 * controller. Each controller's serialized fields are filled by reflection, so no scene file is
 * needed. Every path field is an InputField paired with a PathController on the same GameObject.
 * Type ends an edit on such a field, which reaches the controller through the PathController's
 * event, much as a user's edit would.
 */
using System.Reflection;
using AssemblyCSharp;
using JalteNia.Assistant.UI;
using UnityEngine;
using UnityEngine.UI;

namespace JalteNia.Assistant.Example
{
    /// <summary>
    /// What the analyzer's Unity scene holds: its objects and components, with their serialized
    /// references set as the scene's data would set them.
    /// </summary>
    public class AnalyzerScene
    {
        public readonly ProjectAnalysisComponent ProjectAnalyzer;
        public readonly ScenarioDirectoryAnalyzerComponent DirectoryAnalyzer;
        public readonly Text Status;

        public readonly InputField GraphsField;
        public readonly InputField MetricsField;
        public readonly InputField ProjectsField;
        public readonly Button ProjectButton;
        public readonly AnalyzeProjectController ProjectController;

        public readonly InputField DirectoryMetricsField;
        public readonly InputField DirectoryProjectsField;
        public readonly Button DirectoryButton;
        public readonly AnalyzeDirectoryController DirectoryController;

        public readonly CloseButtonController CloseController;

        public AnalyzerScene()
        {
            ProjectAnalyzer = new GameObject().AddComponent<ProjectAnalysisComponent>();
            DirectoryAnalyzer = new GameObject().AddComponent<ScenarioDirectoryAnalyzerComponent>();

            var statusObject = new GameObject();
            Status = statusObject.AddComponent<Text>();
            var statusController = statusObject.AddComponent<StatusTextController>();
            // Both panel controllers are given this same StatusTextController, so either panel's
            // messages land in the single Status text that Program polls.
            SetField(statusController, "statusText", Status);

            var projectObject = new GameObject();
            ProjectButton = projectObject.AddComponent<Button>();
            ProjectController = projectObject.AddComponent<AnalyzeProjectController>();
            SetField(ProjectController, "button", ProjectButton);
            SetField(ProjectController, "statusText", statusController);
            // AddPathField returns the PathController to wire into the controller and hands the
            // InputField out through the out parameter, so the caller can Type into it later; each
            // call makes its own GameObject.
            SetField(ProjectController, "representationExportPathController", AddPathField(out GraphsField));
            SetField(ProjectController, "metricsExportPathController", AddPathField(out MetricsField));
            SetField(ProjectController, "projectsDirectoryPathController", AddPathField(out ProjectsField));
            SetField(ProjectController, "analyzer", ProjectAnalyzer);

            var directoryObject = new GameObject();
            DirectoryButton = directoryObject.AddComponent<Button>();
            DirectoryController = directoryObject.AddComponent<AnalyzeDirectoryController>();
            SetField(DirectoryController, "button", DirectoryButton);
            SetField(DirectoryController, "statusText", statusController);
            // The directory panel gets no graphs field: only its metrics and projects paths are
            // wired.
            SetField(DirectoryController, "metricsExportPathController", AddPathField(out DirectoryMetricsField));
            SetField(DirectoryController, "projectsDirectoryPathController", AddPathField(out DirectoryProjectsField));
            SetField(DirectoryController, "analyzer", DirectoryAnalyzer);

            CloseController = new GameObject().AddComponent<CloseButtonController>();
        }

        /// <summary>
        /// Types the text into the field and ends the edit, as the user does.
        /// </summary>
        public static void Type(InputField field, string text)
        {
            field.text = text;
            // onEndEdit is invoked explicitly so that the PathController hooked up in AddPathField
            // receives the text and raises PathUpdatedListener.
            field.onEndEdit.Invoke(text);
        }

        private static PathController AddPathField(out InputField field)
        {
            var fieldObject = new GameObject();
            field = fieldObject.AddComponent<InputField>();
            var pathController = fieldObject.AddComponent<PathController>();
            SetField(pathController, "inputField", field);
            // PathController.OnEndEdit is reached only through this listener, so a field added
            // without it would never pass its edits on.
            field.onEndEdit.AddListener(pathController.OnEndEdit);
            return pathController;
        }

        private static void SetField(object component, string name, object value)
        {
            // The field is looked up by exact name on the runtime type, public or private. A name
            // that matches nothing makes GetField return null, and the chained SetValue then
            // throws a NullReferenceException.
            component.GetType()
                .GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(component, value);
        }
    }
}

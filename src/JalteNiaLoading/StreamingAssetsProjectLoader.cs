/*
 * Loads a project, meaning a folder of JSON scene files under projectsFolder in StreamingAssets,
 * into JsonScenarioStrings keyed by project name. LoadProject marks the project InProgress and
 * starts the Load coroutine. That coroutine lists the scene files, takes the one whose name starts
 * with "00_" as the root, and loads the root and then each other file in turn through the required
 * StreamingAssetsFileLoader, polling it every frame. Start must have run so that fileLoader is
 * set. Callers poll GetStatus, and GetLoadedProject yields the strings only once the project is
 * Loaded.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;

using UnityEngine;
using UnityEngine.Networking;

using JalteNia.Assistant.Loading;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
    [RequireComponent(typeof(StreamingAssetsFileLoader))]
    public partial class StreamingAssetsProjectLoader : MonoBehaviour, IProjectLoader
    {
        /// <summary>
        /// Subfolder of StreamingAssets that holds one folder per project; it can be set in the
        /// inspector or through ProjectsFolder.
        /// </summary>
        [SerializeField]
        private string projectsFolder = "NewProjectSystem";
        public string ProjectsFolder
        {
            get
            {
                return projectsFolder;
            }
            set
            {
                projectsFolder = value;
            }
        }

        private StreamingAssetsFileLoader fileLoader;

        /// <summary>
        /// Per-project record that pairs the load status with the root and scene JSON collected so
        /// far.
        /// </summary>
        private class ProjectLoadData
        {
            public ProjectLoadStatus Status { get; private set; }

            public JsonScenarioStrings Strings { get; set; }

            public ProjectLoadData()
            {
                Status = new ProjectLoadStatus();
                Strings = new JsonScenarioStrings();
            }

            public void UpdateStatus(LoadStatus status)
            {
                Status.UpdateStatus(status);
            }

            public void UpdateRootJson(string rootJson)
            {
                Strings.RootJson = rootJson;
            }

            public void AddSceneJson(string sceneID, string sceneJson)
            {
                Strings.AddScene(sceneID, sceneJson);
            }

            public void NotifyError(string error)
            {
                Status.NotifyError(error);
            }
        }

        private IDictionary<string, ProjectLoadData> projectData = new Dictionary<string, ProjectLoadData>();

        /// <summary>
        /// Fills fileLoader from the component guaranteed by RequireComponent. LoadProject depends
        /// on this having run.
        /// </summary>
        public void Start()
        {
            fileLoader = GetComponent<StreamingAssetsFileLoader>();
        }

        /// <summary>
        /// Returns null for an unknown project or one not yet Loaded. The record is not removed, so
        /// repeated calls return the same strings object.
        /// </summary>
        public JsonScenarioStrings GetLoadedProject(string projectName)
        {
            if (projectData.TryGetValue(projectName, out var loadData) == false)
            {
                return null;
            }

            if (loadData.Status.Status != LoadStatus.Loaded)
            {
                return null;
            }

            return loadData.Strings;
        }

        /// <summary>
        /// Like the file loader, this creates a fresh record for a name it has never seen.
        /// </summary>
        public ProjectLoadStatus GetStatus(string projectName)
        {
            if (projectData.TryGetValue(projectName, out var loadData) == false)
            {
                loadData = new ProjectLoadData();
                projectData.Add(projectName, loadData);
            }

            return loadData.Status;
        }

        public ProjectLoadStatus LoadProject(string projectName)
        {
            if (projectData.TryGetValue(projectName, out var loadData) == false)
            {
                loadData = new ProjectLoadData();
                projectData.Add(projectName, loadData);
            }

            // Prevents a second coroutine from loading the same project while one is running.
            if (loadData.Status.Status == LoadStatus.InProgress)
            {
                // Don't start loading the project, just return the current status.
                return loadData.Status;
            }

            // Status is set before the coroutine starts, so a caller polling right after this call
            // sees InProgress.
            loadData.UpdateStatus(LoadStatus.InProgress);
            StartCoroutine(Load(projectName));

            return loadData.Status;
        }

        private IEnumerator Load(string projectName)
        {
            // Returns all the scene files for a project given it's file path
            // Determines if paths are to StreamingAssets or Apps folder
            List<string> sceneFiles = new List<string>();
            // If listing fails, DetermineSceneFiles stops without adding anything, and the empty
            // list then produces the missing-root error below.
            yield return DetermineSceneFiles(projectName, sceneFiles);

            // Assemble Project from Scenes
            // Load Root File first

            string rootFile = "";
            List<string> nonRootFiles = new List<string>();
            foreach (var scene in sceneFiles)
            {
                // Only one root is kept: if several names start with "00_", the last one listed
                // replaces the earlier ones, which are not loaded at all.
                if (IsRoot(scene)) { rootFile = scene; }
                else { nonRootFiles.Add(scene); }
            }

            if (rootFile == "")
            {
                projectData[projectName].NotifyError("No 00_ root scene file in " + GetProjectBasePath(projectName));
                yield break;
            }

            // The root is loaded first, then the other files one after another. A failure in one
            // file is recorded, but the remaining files are still loaded.
            yield return LoadSceneFile(GetScenePath(projectName, rootFile), projectData[projectName]);
            foreach (var scene in nonRootFiles)
            {
                yield return LoadSceneFile(GetScenePath(projectName, scene), projectData[projectName]);
            }

            // Marks the project Loaded only if no error moved the status away from InProgress
            // while the files were loading.
            if (projectData[projectName].Status.Status == LoadStatus.InProgress)
            {
                projectData[projectName].UpdateStatus(LoadStatus.Loaded);
            }
        }

        /// <summary>
        /// The prefix check ignores case, so "00_intro.json" and "00_Intro.JSON" both count as
        /// root.
        /// </summary>
        private bool IsRoot(string sceneName)
        {
            return sceneName.StartsWith("00_", System.StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Waits on the file loader by checking its status once per frame until the file is no
        /// longer InProgress.
        /// </summary>
        private IEnumerator LoadSceneFile(string scenePath, ProjectLoadData loadData)
        {
            // A local file usually comes back already Loaded or Error from Load, so the wait loop
            // is skipped.
            LoadStatus status = fileLoader.Load(scenePath);
            while (status == LoadStatus.InProgress)
            {
                yield return null;
                status = fileLoader.GetStatus(scenePath);
            }

            if (status == LoadStatus.Error)
            {
                loadData.NotifyError("Could not read " + scenePath);
                yield break;
            }

            // The scene ID is the file name with its extension: for projectsFolder
            // "NewProjectSystem", project "Demo" and scene "01_Intro.json", the path is
            // NewProjectSystem/Demo/01_Intro.json and the ID is "01_Intro.json".
            string sceneName = Path.GetFileName(scenePath);
            // RetrieveResult removes the file loader's record, so each scene's text is collected
            // exactly once.
            string sceneJson = fileLoader.RetrieveResult(scenePath);
            if (IsRoot(sceneName)) { loadData.UpdateRootJson(sceneJson); }
            else { loadData.AddSceneJson(sceneName, sceneJson); }
        }

        private string GetScenePath(string projectName, string sceneName)
        {
            var basePath = GetProjectBasePath(projectName);
            return Path.Combine(basePath, sceneName);
        }

        private string GetProjectBasePath(string projectName)
        {
            return Path.Combine(projectsFolder, projectName);
        }

        /// <summary>
        /// Fills files with bare file names, which GetScenePath later combines with the project
        /// folder again.
        /// </summary>
        private IEnumerator DetermineSceneFiles(string projectName, List<string> files)
        {
            var filePath = Path.Combine(projectsFolder, projectName);

            // On some platforms streamingAssetsPath is a URL and the folder can't be listed directly

            if (Application.streamingAssetsPath.Contains("://"))
            {
                // When StreamingAssets is a URL, the project folder path itself is fetched as a
                // file, and its text serves as the list of scene files.
                var status = fileLoader.Load(filePath);
                while (status == LoadStatus.InProgress)
                {
                    yield return null;
                    status = fileLoader.GetStatus(filePath);
                }

                // A failed index fetch leaves files empty without recording an error here.
                if (status == LoadStatus.Error)
                {
                    yield break;
                }

                var dirIndexString = fileLoader.RetrieveResult(filePath);
                files.AddRange(SplitIntoFileList(dirIndexString));
            }
            else
            {
                // Local folders are listed directly. Only *.json files are picked up, and they are
                // reduced to names so the path can be rebuilt later.
                var sources = Path.Combine(Application.streamingAssetsPath, filePath);

                try
                {
                    foreach (var file in Directory.GetFiles(sources, "*.json"))
                    {
                        files.Add(Path.GetFileName(file));
                    }
                }
                catch (DirectoryNotFoundException)
                {
                    // A missing project folder also leaves files empty, which Load then reports as
                    // a missing root scene.
                    yield break;
                }
            }
        }
    }
}

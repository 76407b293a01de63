using System;
using System.IO;
using JalteNia.Assistant.JalteNiaLoading;
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Loading;
using JalteNia.Assistant.Representation;
using Newtonsoft.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalteNia.Assistant.Tests
{
    /// <summary>
    /// Runs the program as Unity would, frame by frame through the stand-in, on the sample data.
    /// </summary>
    public static class Frames
    {
        public static string Projects => Path.Combine(AppContext.BaseDirectory, "data", "projects");

        public static void RunUntil(Func<bool> done)
        {
            for (int frame = 0; frame < 200 && !done(); frame++)
            {
                MonoBehaviour.RunFrame();
            }
            Assert.True(done(), "not done after 200 frames");
        }

        /// <summary>
        /// A new projects folder with a copy of the sample project Orchard under each name, titled
        /// with that name; change, where given, then edits the copy's folder.
        /// </summary>
        public static string NewProjects(params (string Name, Action<string> Change)[] projects)
        {
            var folder = NewFolder();
            foreach (var (name, change) in projects)
            {
                var project = Directory.CreateDirectory(Path.Combine(folder, name)).FullName;
                foreach (var file in Directory.GetFiles(Path.Combine(Projects, "Orchard")))
                {
                    File.WriteAllText(Path.Combine(project, Path.GetFileName(file)), File.ReadAllText(file).Replace("Orchard Walk", name));
                }
                change?.Invoke(project);
            }
            return folder;
        }

        /// <summary>The barn scene's file is listed but gone: a link to no file.</summary>
        public static void LoseBarn(string project)
        {
            File.Delete(Path.Combine(project, "02_barn.json"));
            File.CreateSymbolicLink(Path.Combine(project, "02_barn.json"), Path.Combine(project, "gone.json"));
        }

        public static void BreakBarn(string project)
        {
            File.WriteAllText(Path.Combine(project, "02_barn.json"), "{");
        }

        public static string NewFolder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        }

        /// <summary>
        /// Loads a sample project through the project loader and the scenario loader, as the
        /// analysis components do.
        /// </summary>
        public static Scenario Load(string project, IGraphStore store)
        {
            var loader = new GameObject().AddComponent<StreamingAssetsProjectLoader>();
            loader.ProjectsFolder = Projects;
            MonoBehaviour.RunFrame();
            var status = loader.LoadProject(project);
            RunUntil(() => status.Status == LoadStatus.Loaded);

            var defs = JsonConvert.DeserializeObject<ScriptNodeDefCollection>(((TextAsset)Resources.Load("Definitions/ScriptNodeDefs")).text);
            return new ScenarioLoader().Load(loader.GetLoadedProject(project), new JalteNiaLoadHelpers(store, new SequentialIDGenerator(), defs));
        }
    }
}

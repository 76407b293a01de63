/*
 * Builds the scene graph from the scene JSON files. Each scene becomes a vertex, and every
 * end-node target in it becomes an edge to that target. All files are parsed before any scene is
 * built, and vertices are fetched through GetOrAddVertex. A scene can therefore appear first as a
 * transition target and be filled in later, so build order does not matter. The start scene is
 * read separately from the root metadata.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

using QuickGraph;

using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.Loading;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class SceneGraphJsonLoadingExtensions
	{
		public static SceneGraph AddStartScene(this SceneGraph graph, string rootJsonFile)
		{
			var rootDoc = JsonConvert.DeserializeObject<ScenarioMetadata>(rootJsonFile);
			// Only a Scene carrying the start scene key is created here; it is not looked up among
			// the graph's vertices.
			graph.Root = new Scene(rootDoc.StartScene);
			return graph;
		}

		public static SceneGraph BuildSceneGraph(this SceneGraph graph, IDictionary<string, string> sceneJsonFiles, JalteNiaLoadHelpers loadHelpers)
		{
			// parse all the scene json files first
			IDictionary<string, SceneSerializationData> tempData = new Dictionary<string, SceneSerializationData>();

			foreach( var file in sceneJsonFiles )
			{
				var sceneData = JsonConvert.DeserializeObject<SceneSerializationData>(file.Value);
				// Keyed by layout title, so if two files share a title, the later one overwrites
				// the earlier and only one of them is built.
				tempData[sceneData.Key] = sceneData;
			}

			// build all scenes
			// order doesn't matter
			foreach( var kv in tempData )
			{
				graph.BuildScene(kv.Value, loadHelpers);
			}

			return graph;
		}

		public static SceneGraph BuildScene(this SceneGraph graph, SceneSerializationData sceneData, JalteNiaLoadHelpers loadHelpers)
		{
			// The vertex may already exist as a transition target from an earlier scene; it is
			// filled from this scene's data either way.
			var scene = graph
				.GetOrAddVertex(new Scene(sceneData.Key))
				.FromSerializationData(sceneData, loadHelpers);

			return graph.AddSceneTransitions(scene, sceneData);
		}

		// this adds empty scenes for unbuilt scenes
		public static SceneGraph AddSceneTransitions(this SceneGraph graph, Scene scene, SceneSerializationData sceneData)
		{
			foreach( var nextSceneKey in sceneData.GetAllSceneTransitions() )
			{
				// get scene in graph (next scene)
				var nextScene = graph.GetOrAddVertex(new Scene(nextSceneKey));

				// add edge
				graph.Graph.AddEdge(new Edge<Scene>(scene, nextScene));
			}

			return graph;
		}

		public static IEnumerable<string> GetAllSceneTransitions(this SceneSerializationData scene)
		{
			HashSet<string> transitions = new HashSet<string>();

			// The HashSet drops duplicates: if two end nodes both point to scene "B", only one
			// edge to "B" is added.
			foreach( var scriptNode in scene.Scripts.Values )
			{
				// only end nodes should be scene transitions
				if( scriptNode.Type == "end" )
				{
					string sceneTransition = scriptNode.GetProperty("nextScript");

					// Empty targets and the literal "None" both mean the end node leaves the scene
					// without a transition.
					if( !string.IsNullOrEmpty(sceneTransition) && sceneTransition != "None" )
					{
						transitions.Add(sceneTransition);
					}
				}
			}

			return transitions;
		}
	}
}

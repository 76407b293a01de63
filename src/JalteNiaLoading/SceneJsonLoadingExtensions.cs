/*
 * Fills a Scene from its serialized data. It first sets the started and manipulator properties,
 * then builds the script graph, the layout graph and the interaction map, and stores only their
 * IDs on the scene. The interaction map is built from the script graph, so it has to come after
 * it.
 */
using System;

using Newtonsoft.Json;
using QuickGraph;

using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class SceneJsonLoadingExtensions
	{
		public static Scene FromSerializationData(this Scene scene, SceneSerializationData sceneData, JalteNiaLoadHelpers loadHelpers)
		{
			// set properties first
			// build script graph
			scene.Properties.Set(new BoolProperty("started", sceneData.Started));
			scene.Properties.Set(new StringProperty("manipulator", sceneData.Manipulator));

			try
			{
				var scriptGraphBuilder = new JSonScriptGraphBuilder(sceneData.Scripts, loadHelpers);
				var scriptGraph = scriptGraphBuilder.Build();
				scene.ScriptGraph = scriptGraph.ID;

				var layoutGraphBuilder = new JSonLayoutGraphBuilder(sceneData.Layout, loadHelpers);
				var layoutGraph = layoutGraphBuilder.Build();

				scene.LayoutGraph = layoutGraph.ID;

				// now create interactions
				var interactionMapBuilder = new InteractionMapMetaGraphBuilder(scriptGraph, loadHelpers);
				var interactionMap = interactionMapBuilder.Build();

				// finally set the interaction map
				scene.InteractionMap = interactionMap.ID;
			}
			catch( Exception exp )
			{
				UnityEngine.Debug.LogError("Error while loading scene " + scene.ID); 
				// The log ties the failure to a scene ID; rethrowing still passes the failure up
				// to the caller.
				throw exp;
			}

			return scene;
		}
	}
}

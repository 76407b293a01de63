/*
 * Maps one scene's JSON onto its script nodes, layout, started flag and manipulator; the scene is
 * identified by its layout title.
 */
using UnityEngine;
using Newtonsoft.Json;

using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class SceneSerializationData
	{
		// dictNodes
		[JsonProperty("dictNodes")]
		public ScriptSerializationData Scripts { get; private set; }

		// scene
		[JsonProperty("scene")]
		public LayoutSerializationData Layout { get; private set; }

		// started
		[JsonProperty("started")]
		public bool Started { get; private set; }

		// manipulator
		[JsonProperty("manipulator")]
		public string Manipulator { get; private set; }

		/// <summary>
		/// Used as the scene's vertex key and as the dictionary key when scenes are parsed.
		/// </summary>
		public string Key => Layout.Title;
	}
}

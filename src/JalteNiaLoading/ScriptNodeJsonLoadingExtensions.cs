using System;

using Newtonsoft.Json;

using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class ScriptNodeJsonLoadingExtensions
	{
		// script node has node definition. we load the node def based on the loaded script data
		public static ScriptNode FromSerializationData(this ScriptNode scriptNode, ScriptNodeSerializationData scriptData, ScriptNodeDefCollection nodeDefs)
		{
			// get node info/type properties, validate against definition
			if( !nodeDefs.TryGetDefinition(scriptData.Type, out ScriptNodeDefinition nodeDef) )
			{ 
				throw new InvalidOperationException("Error: no definition specified for script node type " + scriptData.Type);
			}

			scriptNode.Type = scriptData.Type;

			// fill node properties
			scriptNode.FillProperties(scriptData, nodeDef);

			return scriptNode;
		}

		public static ScriptNode FillProperties(this ScriptNode scriptNode, ScriptNodeSerializationData scriptData, ScriptNodeDefinition nodeDef)
		{
			// use node def to parse the properties only
			foreach( var propDef in nodeDef.Properties )
			{
				// script serialization of value may not have a value for def
				if( scriptData.TryGetProperty(propDef.Name, out string val) )
				{
					try
					{
						var prop = propDef.PropertyWithValue(val);
						scriptNode.SetProperty(prop);
					}
					catch(Exception exp )
					{
						UnityEngine.Debug.LogError("Exception while reading " + propDef.Name + " of type " + propDef.Type + " in script node " + scriptNode.ID);
						throw exp;
					}
				}
			}

			// simple way to make sure we've loaded all properties
			CheckAllPropertiesFound(scriptNode, scriptData);

			return scriptNode;
		}

		static bool CheckAllPropertiesFound(ScriptNode scriptNode, ScriptNodeSerializationData scriptData)
		{
			// simple way to make sure we've loaded all properties
			bool allPropertiesFound = true;

			foreach( var propName in scriptData.GetPropertyNames() )
			{
				if( !scriptNode.HasProperty(propName) )
				{
					UnityEngine.Debug.LogWarning("Script Node: " + scriptNode.ID + " of type: " + scriptNode.Type + " - Unread property: " + propName);
					allPropertiesFound = false;
				}
			}

			return allPropertiesFound;
		}
	}
}

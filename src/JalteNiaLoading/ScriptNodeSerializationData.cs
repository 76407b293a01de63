using System.Collections.Generic;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace JalteNia.Assistant.JalteNiaLoading
{
	/// <summary>
	///   One node of a scene's "dictNodes": its type, and every other field as a property.
	/// </summary>
	public class ScriptNodeSerializationData
	{
		[JsonProperty("type")]
		public string Type { get; private set; }

		[JsonExtensionData]
		private IDictionary<string, JToken> properties = new Dictionary<string, JToken>();

		public bool TryGetProperty(string name, out string value)
		{
			value = GetProperty(name);
			return value != null;
		}

		/// <summary>
		///   The property's value as text, or null where the node has no such property.
		/// </summary>
		public string GetProperty(string name)
		{
			if( !properties.TryGetValue(name, out JToken token) || token.Type == JTokenType.Null )
			{
				return null;
			}

			return token.Type == JTokenType.String ? (string)token : token.ToString(Formatting.None);
		}

		public IEnumerable<string> GetPropertyNames()
		{
			return properties.Keys;
		}
	}
}

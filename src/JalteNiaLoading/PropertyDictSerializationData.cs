/*
 * Declares an empty class with no fields, properties or methods.
 */
using UnityEngine;
using Newtonsoft.Json;

using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class PropertyDictSerializationData
	{
	}
}

/*
 * A list of script node definitions, loaded from JSON and searched by name. Only members marked
 * JsonProperty take part in serialization, so the Nodes list is the one member JSON reads.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaScenario {
    [JsonObject(MemberSerialization.OptIn)]
    public class ScriptNodeDefCollection {

        public ScriptNodeDefCollection() {
        }

        [JsonProperty]
        List<ScriptNodeDefinition> Nodes {
            get { return this.nodes; }
            set { this.nodes = value; }
        }

        public bool TryGetDefinition(string name, out ScriptNodeDefinition result) {
            // The lazy query runs twice, once for FirstOrDefault and once for Any. With duplicate
            // names the first match wins. A list that was never set is null, and Where throws on
            // it.
            var matchingNodes = Nodes.Where((node) => node.Name == name);
            result = matchingNodes.FirstOrDefault();
            return matchingNodes.Any();
        }

        List<ScriptNodeDefinition> nodes;
	}
}

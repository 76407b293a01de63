using System.Collections.Generic;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    /// <summary>
    /// A script node type and the properties its nodes may have, read from the definitions file.
    /// </summary>
    public class ScriptNodeDefinition {
        public string Name { get; set; }
        public List<PropertyDefinition> Properties { get; set; } = new List<PropertyDefinition>();

        public class PropertyDefinition {
            public string Name { get; set; }
            public PropertyType Type { get; set; }

            public IProperty PropertyWithValue(string value) {
                return PropertyFactory.OfType(Type, Name, value);
            }
        }
    }
}

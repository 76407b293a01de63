/*
 * A graph node whose kind is stored as a string property named "type" and is read and written
 * through the Type accessor.
 */
using UnityEngine;
using System;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {

    public class ScriptNode : BaseGraphNode {
        public ScriptNode(string ID) : base(ID) { }

        public string Type {
            get {
                // A missing type logs an error and returns null, so ToString then prints the ID
                // followed by an empty type.
                if (!Properties.TryGet<StringProperty>("type", out StringProperty type)) {
                    Debug.LogError("No type for node " + ID);
                    return null;
                }
                return type.Val;
            }

            set { SetProperty(new StringProperty("type", value)); } 
        }

        public override string ToString() {
            return String.Format("{0}: {1}", ID, Type);
        }
    }
}

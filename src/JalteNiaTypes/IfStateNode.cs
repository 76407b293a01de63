/*
 * Holds two public gap marker strings, a small one and a large one, and has no behaviour.
 */
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaTypes {
    public class IfStateNode {
        public string smallGapString = "~~";
        public string largeGapString = "~-~";
        public IfStateNode() {

        }
    }
}

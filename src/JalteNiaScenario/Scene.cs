/*
 * A scene node that refers to its layout, script and interaction graphs only by graph ID, which
 * SceneExtensions resolves.
 */
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    public class Scene : BaseGraphNode {
        public Scene(string id) : base(id) { }

        public GraphID LayoutGraph { get; set; }
        public GraphID ScriptGraph { get; set; }
        public GraphID InteractionMap { get; set; }
    }

}

/*
 * Turns each of a scene's three graph IDs into its concrete graph type through a graph store. All
 * three methods follow the same pattern. They return null when the store has no owner for the ID.
 * They throw InvalidCastException from the direct cast when the owner found is of another type.
 */
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    public static class SceneExtensions {

        public static ScriptGraph GetScriptGraph(this Scene scene, IGraphStore graphStore) {

            if (!graphStore.TryGetOwner(scene.ScriptGraph, out IGraphOwner<ScriptNode, QuickGraph.IEdge<ScriptNode>> owner)) { return null; }

            return (ScriptGraph) owner;
        }

        public static LayoutGraph GetLayoutGraph(this Scene scene, IGraphStore graphStore) {

            if (!graphStore.TryGetOwner(scene.LayoutGraph, out IGraphOwner<LayoutNode, LayoutGraph.Edge> owner)) { return null; }

            return (LayoutGraph) owner;
        }

        public static InteractionMap GetInteractionMap(this Scene scene, IGraphStore graphStore) {
            
            if (!graphStore.TryGetOwner(scene.InteractionMap, out IGraphOwner<InteractionNode, InteractionEdge> owner)) { return null; }

            return (InteractionMap) owner;
        }
    }
}

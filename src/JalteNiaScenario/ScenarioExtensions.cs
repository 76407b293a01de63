/*
 * Looks up a scenario's scene graph in a graph store and returns null when the store has no owner
 * for its graph ID.
 */
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    public static class ScenarioExtensions {

        public static SceneGraph GetSceneGraph(this Scenario scenario, IGraphStore graphStore) {
            if (!graphStore.TryGetOwner(scenario.SceneGraph, out IGraphOwner<Scene, QuickGraph.IEdge<Scene>> owner)) {
                return null;
            }

            // A direct cast, so an owner of another type throws InvalidCastException rather than
            // returning null.
            return (SceneGraph) owner;
        }
    }
}

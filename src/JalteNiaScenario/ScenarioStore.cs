/*
 * Keeps scenarios in memory keyed by ID and finds their scene graphs through the graph store given
 * at construction. Add, Remove and TryGet touch only the dictionary. TryGetSceneGraph chains
 * TryGet with the store's owner lookup and returns false at the first step that fails.
 */
using JalteNia.Assistant.Representation;
using System.Collections.Generic;

namespace JalteNia.Assistant.JalteNiaScenario {

    public class ScenarioStore {
        public ScenarioStore(IGraphStore graphStore) {
            GraphStore = graphStore;
        }

        public void Add(Scenario scenario) {
            // Dictionary.Add throws ArgumentException on a duplicate ID, so re-adding a scenario
            // needs a Remove first.
            scenarios.Add(scenario.ID, scenario);
        }

        public void Remove(Scenario scenario) {
            scenarios.Remove(scenario.ID);
        }

        public void Remove(string scenarioID) {
            scenarios.Remove(scenarioID);
        }

        public bool TryGet(string scenarioID, out Scenario scenario) {
            return scenarios.TryGetValue(scenarioID, out scenario);
        }

        public bool TryGetSceneGraph(string scenarioID, out SceneGraph sceneGraph) {
            
            if (!TryGet(scenarioID, out Scenario scenario)) {
                sceneGraph = null;
                return false;
            }

            if (!GraphStore.TryGetOwner(scenario.SceneGraph, out IGraphOwner<Scene, QuickGraph.IEdge<Scene>> owner)) { 
                sceneGraph = null;
                return false;
            }

            // Unlike the cast in ScenarioExtensions, 'as' yields null for an owner of another
            // type, and that is reported as false instead of being thrown.
            sceneGraph = owner as SceneGraph;
            if (sceneGraph == null) {
                return false;
            }
            return true;
        }

        /// <summary>
        /// A live view of the dictionary's values, so adding or removing scenarios while
        /// enumerating it throws.
        /// </summary>
        public IEnumerable<Scenario> AllScenarios { get { return this.scenarios.Values; } }

        public IGraphStore GraphStore { get; private set; }
        private IDictionary<string, Scenario> scenarios = new Dictionary<string, Scenario>();
    }
}

using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    public class Scenario {
        public string ID { get; set; }
        public string Description { get; set; }

        /// <summary>
        /// An ID into the graph store; ScenarioExtensions resolves it to the scene graph.
        /// </summary>
        public GraphID SceneGraph { get; set; }
    }
}

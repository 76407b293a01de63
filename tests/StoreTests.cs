/*
 * Tests scenario lookups by ID, where a scenario holds only its scene graph's ID and the graph
 * comes from the GraphStore. Also tests that a scene finds its script graph only after that ID is
 * set.
 */
using JalteNia.Assistant.JalteNiaScenario;
using JalteNia.Assistant.Representation;
using Xunit;

namespace JalteNia.Assistant.Tests
{
    public class StoreTests
    {
        [Fact]
        public void ScenarioStoreFindsAndRemovesScenarios()
        {
            var graphStore = new GraphStore();
            IGraphIDGenerator ids = new SequentialIDGenerator();
            var store = new ScenarioStore(graphStore);
            foreach (var name in new[] { "first", "second" })
            {
                var sceneGraph = new SceneGraph { Root = new Scene(name) };
                // Each scene graph needs an ID and must be added to the graph store before a
                // scenario refers to it. TryGetSceneGraph resolves through that store.
                sceneGraph.SetID(ids.GenerateID(sceneGraph));
                graphStore.AddOwner(sceneGraph);
                store.Add(new Scenario { ID = name, SceneGraph = sceneGraph.ID });
            }

            Assert.True(store.TryGetSceneGraph("second", out SceneGraph found));
            Assert.Equal("second", found.Root.ID);

            // Removing "second" must leave "first" in place.
            store.Remove("second");
            Assert.False(store.TryGetSceneGraph("second", out _));
            Assert.True(store.TryGet("first", out _));
        }

        [Fact]
        public void GraphIdsNeverSetFindNoGraph()
        {
            var graphStore = new GraphStore();
            var scriptGraph = new ScriptGraph();
            scriptGraph.SetID(new GraphID(0));
            graphStore.AddOwner(scriptGraph);

            var scene = new Scene("unbuilt");
            // The store does hold a graph under ID 0, yet a scene whose ScriptGraph was never set
            // gets null, so an unset ID is not read as 0.
            Assert.Null(scene.GetScriptGraph(graphStore));
            scene.ScriptGraph = new GraphID(0);
            Assert.Same(scriptGraph, scene.GetScriptGraph(graphStore));
        }
    }
}

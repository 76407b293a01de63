/*
 * Lets per-scene metrics work on the Scene object itself, because GetGraph returns each scene
 * unchanged instead of loading a graph.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public abstract class SceneMetric : PerSceneGraphMetric<Scene>
    {
        protected SceneMetric(IGraphStore store) : base(store)
        {
        }

        protected override Scene GetGraph(Scene scene)
        {
            return scene;
        }
    }
}

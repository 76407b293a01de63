/*
 * Supplies each scene's script graph, fetched through the shared graph store, to per-scene
 * metrics, which average over scenes by default.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public abstract class ScriptMetric : PerSceneGraphMetric<ScriptGraph>
    {
        protected ScriptMetric(IGraphStore store) : base(store)
        {
        }

        protected override ScriptGraph GetGraph(Scene scene)
        {
            return scene.GetScriptGraph(graphStore);
        }
    }
}

/*
 * Supplies each scene's layout graph, loaded through graphStore, as the graph that per-scene
 * metrics deriving from this class analyse.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public abstract class LayoutMetric : PerSceneGraphMetric<LayoutGraph>
    {
        protected LayoutMetric(IGraphStore store)
            : base(store)
        {}

        protected override LayoutGraph GetGraph(Scene scene)
        {
            return scene.GetLayoutGraph(graphStore);
        }
    }
}

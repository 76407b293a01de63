/*
 * Supplies each scene's interaction map, loaded through graphStore, as the graph that per-scene
 * metrics deriving from this class analyse.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public abstract class InteractionMetric : PerSceneGraphMetric<InteractionMap>
    {
        protected InteractionMetric(IGraphStore store)
            : base(store)
        {}

        protected override InteractionMap GetGraph(Scene scene)
        {
            return scene.GetInteractionMap(graphStore);
        }
    }
}

using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    /// <summary>
    /// Base class for any metrics which compare the number of interactions to something else
    /// </summary>
    public abstract class RatioInteractionMetric : OverallRatioGraphMetric<InteractionMap>
    {
        protected RatioInteractionMetric(IGraphStore store) : base(store)
        {
        }

        protected override InteractionMap GetGraph(Scene scene)
        {
            return scene.GetInteractionMap(graphStore);
        }
    }
}

using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    /// <summary>
    /// Base class for metrics which compare the amount of text to the number of nodes which can display text
    /// </summary>
    public abstract class RatioScriptMetric : OverallRatioGraphMetric<ScriptGraph>
    {
        protected RatioScriptMetric(IGraphStore store) : base(store)
        {
        }

        protected override ScriptGraph GetGraph(Scene scene)
        {
            return scene.GetScriptGraph(graphStore);
        }
    }
}

/*
 * Reports each layout graph's node count through AccumulateMetric, leaving any averaging over
 * graphs to the LayoutMetric base.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class AverageLayoutNodesMetric : LayoutMetric
    {
        public AverageLayoutNodesMetric(IGraphStore store) : base(store)
        {
        }

        protected override void CalculateForGraph(LayoutGraph graph)
        {
            AccumulateMetric(graph.NumNodes);
        }
    }
}

/*
 * Sums the node counts of every scene's script graph, and overrides ModifyTotal to return that sum
 * rather than divide it by the number of scenes.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class TotalScriptNodesMetric : ScriptMetric
    {
        public TotalScriptNodesMetric(IGraphStore store) : base(store)
        {
        }

        protected override void CalculateForGraph(ScriptGraph graph)
        {
            AccumulateMetric(graph.NumNodes);
        }

        protected override double ModifyTotal(double total, int numGraphs)
        {
            return total;
        }
    }
}

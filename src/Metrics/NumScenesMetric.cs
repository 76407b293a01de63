/*
 * Adds 1 for every scene and overrides ModifyTotal to return the raw sum, so the result is the
 * number of scenes rather than an average.
 */
using System.Runtime.InteropServices.ComTypes;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class NumScenesMetric : SceneMetric
    {
        public NumScenesMetric(IGraphStore store) : base(store)
        {
        }

        protected override void CalculateForGraph(Scene graph)
        {
            AccumulateMetric(1);
        }

        protected override double ModifyTotal(double total, int numGraphs)
        {
            return total;
        }
    }
}

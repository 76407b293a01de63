/*
 * Totals the number of layout nodes over the layout graphs of all scenes.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using UnityEngine.Assertions;
using QuickGraph;
using QuickGraph.Algorithms;
using QuickGraph.Algorithms.ConnectedComponents;

namespace JalteNia.Assistant.Metrics
{
    public class TotalLayoutNodesMetric : LayoutMetric
    {
        public TotalLayoutNodesMetric(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(LayoutGraph graph)
        {
            AccumulateMetric(graph.NumNodes);
        }

        /// <summary>
        /// Returning total unchanged makes the result the plain sum of node counts, and numGraphs
        /// is not used.
        /// </summary>
        protected override double ModifyTotal(double total, int numGraphs)
        {
            return total;
        }
    }
}

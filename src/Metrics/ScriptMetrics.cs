/*
 * Defines two script-graph metrics. One passes each graph's node count to AccumulateMetric. The
 * other sums the out-edges of every vertex and reports that total against the node count, which it
 * passes as the ratio denominator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuickGraph;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class AverageScriptNodesMetric : ScriptMetric
    {
        public AverageScriptNodesMetric(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(ScriptGraph graph)
        {
            AccumulateMetric(graph.NumNodes);
        }
    }

    public class AvgOutDegree : RatioScriptMetric
    {
        public AvgOutDegree(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(ScriptGraph graph)
        {
            double numEdges = 0;
            foreach (var vertex in graph.Graph.Vertices)
            {
                IEnumerable<IEdge<ScriptNode>> outEdges;
                // Vertices for which TryGetOutEdges returns false add nothing.
                if(graph.Graph.TryGetOutEdges(vertex, out outEdges))
                    numEdges += outEdges.Count();
            }

            // Example: 4 nodes with 6 edges in total add 4 to the denominator and 6 to the metric.
            AccumulateRatioDenominator(graph.NumNodes);
            AccumulateMetric(numEdges);
        }
    }
}

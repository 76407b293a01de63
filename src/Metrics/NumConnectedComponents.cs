/*
 * Counts, in each scene's script graph, the strongly connected components that hold more than one
 * node, and averages that count over the scenes through the per-scene base's default ModifyTotal.
 * CalculateForGraph runs QuickGraph's algorithm, and its Finished event passes the algorithm to
 * OnCalculationFinished, which adds the scene's count. Single-node components are not counted,
 * even if the node has a self-loop.
 */
using System;
using System.Collections.Generic;
using QuickGraph;
using QuickGraph.Algorithms.ConnectedComponents;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class NumConnectedComponents : ScriptMetric
    {
        public NumConnectedComponents(IGraphStore store) : base(store)
        {
        }

        protected override void CalculateForGraph(ScriptGraph graph)
        {
            StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>> sccAlgorithm =
                new StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>>(graph.Graph);
            // Attach the handler before Compute; without it this scene never calls
            // AccumulateMetric, the finished count never reaches the number of scenes, and no
            // result is reported.
            sccAlgorithm.Finished += OnCalculationFinished;
            sccAlgorithm.Compute();
        }

        private void OnCalculationFinished(object sender, EventArgs result)
        {
            StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>> sccAlgorithm =
                (StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>>) sender;
            
            
            AccumulateMetric(FindNumNonTrivialComponents(sccAlgorithm));
        }

        private Dictionary<int, int> AccumulateSizes(StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>> algorithm)
        {
            Dictionary<int, int> sizeByComponent = new Dictionary<int, int>();

            // Components maps every vertex to a component index, so counting vertices per index
            // gives component sizes; for example A→0, B→0, C→1 yields {0:2, 1:1}.
            foreach (KeyValuePair<ScriptNode,int> kvp in algorithm.Components)
            {
                if (!sizeByComponent.ContainsKey(kvp.Value))
                {
                    sizeByComponent[kvp.Value] = 0;
                }

                sizeByComponent[kvp.Value]++;
            }

            return sizeByComponent;
        }

        private int FindNumNonTrivialComponents(StronglyConnectedComponentsAlgorithm<ScriptNode, IEdge<ScriptNode>> algorithm)
        {
            Dictionary<int, int> sizeByComponent = AccumulateSizes(algorithm);
            int numNonTrivialComponents = 0;
            foreach (KeyValuePair<int, int> kvp in sizeByComponent)
            {
                // In that example only component 0 counts, giving 1; an empty graph gives 0.
                if (kvp.Value > 1)
                {
                    numNonTrivialComponents++;
                }
            }

            return numNonTrivialComponents;
        }
    }
}

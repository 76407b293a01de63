/*
 * Computes the average content length per dialogue or choice node across all scenes. Each scene
 * adds its summed content length to the total and its count of such nodes to the ratio
 * denominator; nodes without content still count.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class TextPerDialogNode : RatioScriptMetric
    {
        public TextPerDialogNode(IGraphStore store) : base(store)
        {
        }

        protected override void CalculateForGraph(ScriptGraph graph)
        {
            int numScriptNodes = 0;
            int totalTextLength = 0;
            //Calculate the metric on the graph
            foreach (ScriptNode node in graph.Graph.Vertices)
            {
                if (node.Type == "dialogue" || node.Type == "choice")
                {
                    numScriptNodes++;

                    if (node.TryGetProperty("content", out StringExpressionProperty textValue))
                    {
                        totalTextLength += textValue.Val.Length;
                    }

                }
            }

            // Add to the denominator before AccumulateMetric, because the last scene's
            // AccumulateMetric triggers ModifyTotal, which reads the denominator and then clears
            // it.
            AccumulateRatioDenominator(numScriptNodes);
            
            AccumulateMetric(totalTextLength);
        }
    }
}

/*
 * Averages how many choices were on offer at each action a playthrough takes. For every edge
 * leaving an interaction point, it adds that node's out-edge count in CurrentGraph. At playthrough
 * end the mean per action turn is divided by NumPlaythroughs and added to Result.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Linq;

namespace JalteNia.Assistant.Metrics
{
    public class ChoiceRange : SimulatedPlaytraceMetric
    {
        public ChoiceRange(IGraphStore store)
            : base(store)
        {}

        int numChoicesSeen;
        int numActionTurns;

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if(edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
            {
                numActionTurns++;
                numChoicesSeen += GetNumChoices(edge.Source);
            }
        }

        private int GetNumChoices(InteractionNode node)
        {
            // Counts every out-edge of the node in the current graph, with no filter on edge type.
            return CurrentGraph.Graph.OutEdges(node).Count();
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            numActionTurns = 0;
            numChoicesSeen = 0;
        }

        /// <summary>
        /// Example: actions at nodes with 3 and 5 out-edges give 8 / 2 = 4 for this playthrough.
        /// </summary>
        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            if (numActionTurns == 0)
                // A playthrough with zero actions should have an average of zero actions in the OnCalculationFinished step.
                AccumulateMetric(0);
            else
                AccumulateMetric((double)numChoicesSeen / numActionTurns);
        }

        private void AccumulateMetric(double thisLength)
        {
            Result += thisLength / NumPlaythroughs;
        }
    }
}

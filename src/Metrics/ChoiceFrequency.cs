/*
 * Averages, over playthroughs, the fraction of traversed edges that leave an interaction point.
 * Each edge raises the total count, and it also raises the action count when its source is an
 * interaction point. At playthrough end the ratio is divided by NumPlaythroughs and added to
 * Result.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class ChoiceFrequency : SimulatedPlaytraceMetric
    {
        public ChoiceFrequency(IGraphStore store)
            : base(store)
        {}

        int numActionTurns = 0;
        int numTotalTurns = 0;

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            numTotalTurns++;
            if (edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
                numActionTurns++;
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            numActionTurns = 0;
            numTotalTurns = 0;
        }

        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            // This check avoids 0 / 0, which on doubles gives NaN and would spread into Result.
            // Example: 1 action edge among 4 edges gives 0.25, and with NumPlaythroughs 2 this
            // adds 0.125.
            if (numTotalTurns == 0)
                // A playthrough with zero actions should have an average of zero actions in the OnCalculationFinished step.
                AccumulateMetric(0);
            else
                AccumulateMetric((double)numActionTurns / numTotalTurns);
        }

        private void AccumulateMetric(double thisLength)
        {
            Result += thisLength / NumPlaythroughs;
        }
    }
}

/*
 * Computes the sample variance, across simulated playthroughs, of how many edges each playthrough
 * takes out of interaction-point nodes. The per-edge hook counts those edges. Each completed
 * playthrough stores its count and adds count / NumPlaythroughs to a running mean.
 * OnCalculationFinished then sums the squared deviations from that mean and divides by
 * NumPlaythroughs - 1.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class ActionsTakenVariance : SimulatedPlaytraceMetric
    {
        public ActionsTakenVariance(IGraphStore store)
            : base(store)
        {}

        int thisPlaythroughLength = 0;
        double avgPlaythroughLength = 0;
        List<int> playthroughLengths = new List<int>();

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if(edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
                thisPlaythroughLength++;
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            thisPlaythroughLength = 0;
        }

        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            playthroughLengths.Add(thisPlaythroughLength);
            // The mean is built piece by piece, so it equals the true mean only once
            // NumPlaythroughs playthroughs have completed.
            avgPlaythroughLength += (double)thisPlaythroughLength / NumPlaythroughs;
        }

        protected override void OnCalculationFinished()
        {
            double totalVariance = 0;
            foreach(int playthroughLength in playthroughLengths)
            {
                double diffFromAvg = Math.Abs(playthroughLength - avgPlaythroughLength);
                totalVariance += (diffFromAvg * diffFromAvg);
            }

            // Example: counts 3, 5 and 7 give mean 5, squared deviations 4 + 0 + 4 = 8, and a
            // result of 8 / 2 = 4. A single playthrough would divide by zero, so its sum, which is
            // zero, is used directly.
            if(NumPlaythroughs == 1)
                Result = totalVariance;
            else
                Result = totalVariance / (NumPlaythroughs - 1);

            // State is reset before the base call so that the next calculation starts empty, and
            // Result is already final when the base runs.
            playthroughLengths.Clear();
            avgPlaythroughLength = 0;
            base.OnCalculationFinished();
        }
    }
}

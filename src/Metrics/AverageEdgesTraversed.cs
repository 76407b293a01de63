/*
 * Averages, over simulated playthroughs, how many edges each playthrough traverses. The count
 * resets at each playthrough start, and each finished count adds count / NumPlaythroughs to
 * Result.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class AverageEdgesTraversed : SimulatedPlaytraceMetric
    {
        public AverageEdgesTraversed(IGraphStore store)
            : base(store)
        {}

        int playthroughLength = 0;

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            // Every edge counts here, whatever the type of its source node.
            playthroughLength++;
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            playthroughLength = 0;
        }

        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            AccumulateMetric(playthroughLength);
        }

        private void AccumulateMetric(double thisLength)
        {
            Result += thisLength / NumPlaythroughs;
        }
    }
}

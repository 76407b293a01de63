/*
 * Averages, over playthroughs, how many distinct edges leaving interaction points each playthrough
 * takes. The set is cleared at each playthrough start, so an edge taken more than once in one
 * playthrough counts once. Each playthrough's set size is divided by NumPlaythroughs and added to
 * Result.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Linq;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class IntraPlaythroughDiversity : SimulatedPlaytraceMetric
    {
        public IntraPlaythroughDiversity(IGraphStore store)
            : base(store)
        {}

        HashSet<InteractionEdge> visitedActions = new HashSet<InteractionEdge>();

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if (edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
                visitedActions.Add(edge);
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            visitedActions.Clear();
        }

        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            // Example: a playthrough taking edges a, b, a counts 2.
            AccumulateMetric(visitedActions.Count);
        }

        private void AccumulateMetric(double thisSession)
        {
            Result += thisSession / NumPlaythroughs;
        }
    }
}

/*
 * Measures how often a playthrough meets choices it has not been offered before. At each action
 * from an interaction point, it takes that node's out-edges, finds the share not yet in this
 * playthrough's seen set, adds that share, then adds the edges to the set. At playthrough end the
 * per-turn mean is divided by NumPlaythroughs and added to Result. The seen set is cleared at each
 * playthrough start.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class ChoiceVariability : SimulatedPlaytraceMetric
    {
        public ChoiceVariability(IGraphStore store)
            : base(store)
        {}

        int numActionTurns = 0;
        double uniqueChoicesAtEachPoint = 0;
        HashSet<InteractionEdge> allSeenChoices = new HashSet<InteractionEdge>();

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if (edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
            {
                numActionTurns++;
                HashSet<InteractionEdge> choices = new HashSet<InteractionEdge>(GetChoices(edge.Source));
                int numChoicesInNode = choices.Count;

                // Example: a first node offering {a, b} scores 1 - 0/2 = 1, and a later node
                // offering {b, c} scores 1 - 1/2 = 0.5, so the two turns average 0.75.
                choices.IntersectWith(allSeenChoices);
                uniqueChoicesAtEachPoint += 1 - ((double)choices.Count / numChoicesInNode);
                // GetChoices is called again because IntersectWith has already narrowed choices
                // down to the edges seen before.
                allSeenChoices.UnionWith(GetChoices(edge.Source));
            }
        }

        private IEnumerable<InteractionEdge> GetChoices(InteractionNode node)
        {
            return CurrentGraph.Graph.OutEdges(node);
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            numActionTurns = 0;
            uniqueChoicesAtEachPoint = 0;
            allSeenChoices.Clear();
        }

        /// <summary>
        /// A playthrough with no action turns contributes zero rather than dividing by zero.
        /// </summary>
        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            //Calculate measure of novel choices seen for this session
            if (numActionTurns == 0)
                // A playthrough with zero actions should have an average of zero actions in the OnCalculationFinished step.
                AccumulateMetric(0);
            else
                AccumulateMetric(uniqueChoicesAtEachPoint / numActionTurns);
        }

        private void AccumulateMetric(double metricValue)
        {
            Result += metricValue / NumPlaythroughs;
        }
    }
}

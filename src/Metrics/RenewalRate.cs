using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    /// <summary>
    /// This metric measures how frequently the player views content across play sessions.
    /// Each playthrough represents a single play session. Basically, the number of unique interaction edges traversed
    /// per scene per play session. Then, we compare the number of edges traveled
    /// to the number of edges traveled across playthroughs.
    /// 
    /// It outputs the value as a percentage which represents the percentage of unique edges that were traversed only
    /// once throughout all play sessions. So, 75% of the edges in the Texting scene are new content.
    ///
    /// A high value is desirable to encourage replaying.
    /// </summary>
    public class RenewalRate : SimulatedPlaytraceMetric
    {
        private HashSet<InteractionEdge> visitedActions = new HashSet<InteractionEdge>();
        private HashSet<InteractionEdge> actionsAcrossSessions = new HashSet<InteractionEdge>();

        public RenewalRate(IGraphStore store) : base(store)
        {
        }

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if (edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
            {
                visitedActions.Add(edge);
            }
        }

        protected override void OnStartPlaythrough(int playthroughNum)
        {
            visitedActions.Clear();
        }

        protected override void OnCompletePlaythrough(int playthroughNum)
        {
            actionsAcrossSessions.UnionWith(visitedActions);
            AccumulateMetric(visitedActions.Count);
        }


        private void AccumulateMetric(double thisSession)
        {
            Result += thisSession / NumPlaythroughs;
        }

        protected override void OnCalculationFinished()
        {
            double total = actionsAcrossSessions.Count;
            if (actionsAcrossSessions.Count == 0)
            {
                Result = 0;
            }
            else
            {
                Result /= total;
                Result = 1 - Result;

                if (Result < 0)
                {
                    Result = 0;
                }
            }

            actionsAcrossSessions.Clear();
            base.OnCalculationFinished();
        }
    }
}

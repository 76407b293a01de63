/*
 * Counts the distinct edges leaving interaction points taken across all simulated playthroughs
 * together. The set is not cleared between playthroughs, and Result reads its size directly rather
 * than storing a value.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class GlobalDiversity : SimulatedPlaytraceMetric
    {
        public GlobalDiversity(IGraphStore store)
            : base(store)
        {}

        HashSet<InteractionEdge> visitedActions = new HashSet<InteractionEdge>();

        protected override double Result
        {
            get { return visitedActions.Count; }
        }

        protected override void OnTreeEdge(InteractionEdge edge)
        {
            if(edge.Source.NodeType == InteractionNode.Type.InteractionPoint)
                visitedActions.Add(edge);
        }

        protected override void OnCalculationFinished()
        {
            // The base call runs before the clear, so anything it reads from Result still sees the
            // final count.
            base.OnCalculationFinished();
            visitedActions.Clear();
        }
    }
}

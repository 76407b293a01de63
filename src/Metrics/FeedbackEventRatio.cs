/*
 * Counts Feedback and Event vertices of each interaction map in one pass, then passes the events
 * as the ratio denominator and the feedback as the metric value to RatioInteractionMetric.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class FeedbackEventRatio : RatioInteractionMetric
    {
        public FeedbackEventRatio(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            int numFeedback = 0;
            int numEvents = 0;
            foreach(InteractionNode interactionNode in graph.Graph.Vertices)
            {
                // Nodes of any other type fail both tests and are not counted.
                if(interactionNode.NodeType == InteractionNode.Type.Feedback)
                    numFeedback++;
                else if(interactionNode.NodeType == InteractionNode.Type.Event)
                    numEvents++;
            }

            AccumulateRatioDenominator(numEvents);
            AccumulateMetric(numFeedback);
        }
    }
}

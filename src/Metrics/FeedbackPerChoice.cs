/*
 * Holds two ratio metrics over interaction maps that share one numerator, the count of Feedback
 * vertices. FeedbackPerChoice measures it against Choice edges. FeedbackPerInteraction measures it
 * against the number of distinct interaction unit names found on any vertex. For each map, each
 * class hands its denominator and numerator to RatioInteractionMetric.
 */
using System;
using System.Collections.Generic;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class FeedbackPerChoice : RatioInteractionMetric
    {
        public FeedbackPerChoice(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            int numFeedback = 0;

            //Calculate Total Feedback
            foreach(InteractionNode interactionNode in graph.Graph.Vertices)
            {
                if(interactionNode.NodeType == InteractionNode.Type.Feedback)
                    numFeedback++;
            }

            //Calculate Total Choices
            int numOptions = 0;
            foreach(InteractionEdge interactionEdge in graph.Graph.Edges)
            {
                if(interactionEdge.EdgeType == InteractionEdge.Type.Choice)
                    numOptions++;
            }

            // Example: 3 feedback nodes and 6 choice edges add 6 to the denominator and 3 to the
            // metric.
            AccumulateRatioDenominator(numOptions);
            AccumulateMetric(numFeedback);
        }
    }

    public class FeedbackPerInteraction : RatioInteractionMetric
    {
        public FeedbackPerInteraction(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            int numFeedback = 0;
            HashSet<string> gatheredUnits = new HashSet<string>();

            //Calculate Total Feedback and gather Interaction Units
            foreach(InteractionNode interactionNode in graph.Graph.Vertices)
            {
                if(interactionNode.NodeType == InteractionNode.Type.Feedback)
                    numFeedback++;
                // Units are gathered from every vertex, not only from feedback nodes, and the set
                // keeps each name once, so nodes carrying {x, y} and {y} give a denominator of 2.
                gatheredUnits.UnionWith(interactionNode.InteractionUnits);
            }

            //Calculate Total Interacion Units
            int numInteractionUnits = gatheredUnits.Count;

            AccumulateRatioDenominator(numInteractionUnits);
            AccumulateMetric(numFeedback);
        }
    }
}

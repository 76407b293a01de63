/*
 * For each interaction map, counts Choice edges and InteractionPoint vertices and hands them to
 * RatioInteractionMetric, with the point count as the ratio denominator and the choice count as
 * the metric value.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class ChoicesPerInteractionPoint : RatioInteractionMetric
    {
        public ChoicesPerInteractionPoint(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            //Calculate Total Options
            int numOptions = 0;
            foreach(InteractionEdge interactionEdge in graph.Graph.Edges)
            {
                if(interactionEdge.EdgeType == InteractionEdge.Type.Choice)
                    numOptions++;
            }

            //Calculate Total Interaction Points
            int numInteractionPoints = 0;
            foreach(InteractionNode interactionNode in graph.Graph.Vertices)
            {
                if(interactionNode.NodeType == InteractionNode.Type.InteractionPoint)
                    numInteractionPoints++;
            }

            // Example: a map with 6 choice edges and 2 interaction points adds 2 to the
            // denominator and 6 to the metric.
            AccumulateRatioDenominator(numInteractionPoints);
            AccumulateMetric(numOptions);
        }
    }
}

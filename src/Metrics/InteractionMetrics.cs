/*
 * Defines two per-scene interaction metrics, each passing one count per scene's interaction map to
 * AccumulateMetric. One counts Choice edges and the other counts InteractionPoint vertices. These
 * classes only call AccumulateMetric, so how the per-scene values are combined rests with the
 * PerSceneGraphMetric base.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class AverageNumChoicesPerScene : InteractionMetric
    {
        public AverageNumChoicesPerScene(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            int numOptions = 0;
            foreach (InteractionEdge interactionEdge in graph.Graph.Edges)
            {
                if(interactionEdge.EdgeType == InteractionEdge.Type.Choice)
                    numOptions++;
            }

            // A scene with no choice edges still contributes a zero.
            AccumulateMetric(numOptions);
        }
    }

    public class AverageNumInteractionPoints : InteractionMetric
    {
        public AverageNumInteractionPoints(IGraphStore store)
            : base(store)
        {}

        protected override void CalculateForGraph(InteractionMap graph)
        {
            int numInteractionPoints = 0;
            foreach (InteractionNode interactionNode in graph.Graph.Vertices)
            {
                if(interactionNode.NodeType == InteractionNode.Type.InteractionPoint)
                    numInteractionPoints++;
            }

            AccumulateMetric(numInteractionPoints);
        }
    }
}

using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using QuickGraph;
using QuickGraph.Algorithms.RandomWalks;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    /// <summary>
    /// Base class for a metric that simulates a bunch of playthroughs to determine the value
    /// </summary>
    public abstract class SimulatedPlaytraceMetric : IScenarioMetric
    {
        /// <summary>
        /// How likely is one to go from a story node to an event node
        /// </summary>
        private double eventTransitionProbability = 0;

        /// <summary>
        /// The max length of a play trace
        /// </summary>
        private int maxPlaythroughLength = 1000;

        /// <summary>
        /// The number of simulations to run
        /// </summary>
        private int numPlaythroughs = 500;

        private IGraphStore graphStore;

        /// <summary>
        /// The random number generator 
        /// </summary>
        private Random random = new Random();

        private double result;

        private InteractionMap currentGraph;

        protected SimulatedPlaytraceMetric(IGraphStore store)
        {
            Store = store;
        }

        protected IGraphStore Store
        {
            get { return graphStore; }
            private set { graphStore = value; }
        }

        protected Random Rand
        {
            get { return random; }
            set { random = value; }
        }

        /// <summary>
        /// How likely is one to go from a story node to an event node
        /// </summary>
        protected virtual double EventTransitionProbability
        {
            get { return eventTransitionProbability; }
            set { eventTransitionProbability = value; }
        }

        /// <summary>
        /// The max length of a play trace
        /// </summary>
        protected virtual int MaxPlaythroughLength
        {
            get { return maxPlaythroughLength; }
            set { maxPlaythroughLength = value; }
        }

        /// <summary>
        /// The number of simulations to run
        /// </summary>
        protected virtual int NumPlaythroughs
        {
            get { return numPlaythroughs; }
            set { numPlaythroughs = value; }
        }

        /// <summary>
        /// A double value representing the total, final value that will be reported for the metric
        /// </summary>
        protected virtual double Result
        {
            get { return result; }
            set { result = value; }
        }

        public event CalculationFinishedEvent CalculationFinished;

        protected InteractionMap CurrentGraph
        {
            get { return currentGraph; }
            private set { currentGraph = value; }
        }

        /// <summary>
        /// Calculate the metric on the provided graph. The scene's script graph is used to determine the next scene
        /// </summary>
        /// <param name="scenario"></param>
        public void Calculate(Scenario scenario)
        {
            Result = 0;
            for (int i = 0; i < NumPlaythroughs; i++)
            {
                OnStartPlaythrough(i);
                RunPlaythrough(scenario);
                OnCompletePlaythrough(i);
            }

            OnCalculationFinished();
        }

        protected virtual void OnCalculationFinished()
        {
            if (CalculationFinished != null)
            {
                CalculationFinished(Result);
            }
        }

        /// <summary>
        /// Run through one playthrough and get the result
        /// </summary>
        /// <param name="scenario"></param>
        private void RunPlaythrough(Scenario scenario)
        {
            SceneGraph sceneGraph = scenario.GetSceneGraph(Store);

            Scene currentScene = sceneGraph.Root;
            while (currentScene != null)
            {
                InteractionMap interactionMap = currentScene.GetInteractionMap(Store);
                Scene nextScene = DoScenePlaythrough(sceneGraph, currentScene, interactionMap);
                OnSceneComplete(currentScene);
                currentScene = nextScene;
            }
        }

        
        /// <summary>
        /// Run through a playthrough for a single scene
        /// </summary>
        /// <param name="sceneGraph"></param>
        /// <param name="scene"></param>
        /// <param name="graph"></param>
        /// <returns></returns>
        private Scene DoScenePlaythrough(SceneGraph sceneGraph, Scene scene, InteractionMap graph)
        {
            //Do any needed pre-processing. In the case of this metric, we need to add edges from story nodes to all relevant event nodes
            InteractionMap interactionMap = PreProcess(graph);

            CurrentGraph = interactionMap;
            
            RandomWalkAlgorithm<InteractionNode, InteractionEdge> playthroughAlgorithm =
                ConstructRandomWalk(interactionMap);

            InteractionNode start = interactionMap.GetStart();

            playthroughAlgorithm.StartVertex += OnStartVertex;
            
            Scene nextScene = null;
            playthroughAlgorithm.EndVertex += (node) =>
            {
                string nextSceneName = OnEndVertex(scene, node);

                if (!sceneGraph.TryGetVertex(new Scene(nextSceneName), out nextScene))
                {
                    nextScene = null;
                }
            };
            playthroughAlgorithm.TreeEdge += OnTreeEdge;

            
            playthroughAlgorithm.Generate(start, MaxPlaythroughLength);

            return nextScene;
        }

        /// <summary>
        /// Do whatever pre-processing needed before the playthrough. Edges from story nodes to event nodes need to be
        /// determined and added to the graph before the playthough occurs.
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        private InteractionMap PreProcess(InteractionMap graph)
        {
            InteractionMap clone = graph.Clone();
            
            return AddRandomEventNodeEdges(clone);
        }

        /// <summary>
        /// Adds edges from story nodes to event nodes using the provided probability
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        private InteractionMap AddRandomEventNodeEdges(InteractionMap graph)
        {
            int maxIdSoFar = graph.Graph.Edges.Select((edge) => edge.ID).DefaultIfEmpty().Max();

            IEdgeIDGenerator<InteractionNode, InteractionEdge> generator =
                new SequentialEdgeIDGenerator<InteractionNode, InteractionEdge>(maxIdSoFar + 1);
            
            List<InteractionNode> eventNodes = graph.FindEventBasedInteractionNodes().ToList();
            if (eventNodes.Count == 0)
            {
                return graph;
            }
            
            foreach (InteractionNode vertex in graph.Graph.Vertices)
            {
                if (vertex.NodeType == InteractionNode.Type.End)
                {
                    continue;
                }

                if (Rand.NextDouble() < EventTransitionProbability)
                {
                    InteractionNode eventNode = eventNodes[Rand.Next(eventNodes.Count)];

                    InteractionEdge newEdge =
                        new InteractionEdge(InteractionEdge.Type.Indirect, vertex, eventNode);
                    newEdge.SetID(generator.GenerateID(newEdge));
                    graph.Graph.AddEdge(newEdge);
                }
            }

            return graph;
        }

        /// <summary>
        /// Construct the random walk with the given node. Can be modified instead by subclasses to use another
        /// random walk instead
        /// </summary>
        /// <param name="graph"></param>
        /// <returns></returns>
        protected virtual RandomWalkAlgorithm<InteractionNode, InteractionEdge> ConstructRandomWalk(
            InteractionMap graph)
        {
            return new RandomWalkAlgorithm<InteractionNode, InteractionEdge>(graph.Graph);
        }

        /// <summary>
        /// Determine what scene should come after the provided ScriptGraph
        /// </summary>
        /// <param name="scriptGraph"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        protected string DetermineNextScene(ScriptGraph scriptGraph, InteractionNode node)
        {
            string scriptNodeID = node.GetProperty<StringProperty>("start_script_id").Val;
            if (!scriptGraph.TryGetVertex(new ScriptNode(scriptNodeID), out ScriptNode scriptNode))
            {
                return null;
            }

            if (scriptNode.Type != "end")
            {
                return null;
            }

            if (scriptNode.TryGetProperty("nextScript", out StringProperty nextSceneProperty))
            {
                return nextSceneProperty.Val;
            }

            return null;
        }

        /// <summary>
        /// Called when the walk starts at the given vertex
        /// </summary>
        /// <param name="node"></param>
        protected virtual void OnStartVertex(InteractionNode node)
        {
        }

        /// <summary>
        /// Called when the play trace ends at the provided node. Returns the name of the scene represented by the
        /// script graph that follows the given scene
        /// </summary>
        /// <param name="scene"></param>
        /// <param name="node"></param>
        /// <returns></returns>
        protected virtual string OnEndVertex(Scene scene, InteractionNode node)
        {
            return DetermineNextScene(scene.GetScriptGraph(Store), node);
        }

        /// <summary>
        /// Called when a tree edge is created. The tree edge is the edge that links the next node on the play trace
        /// to the parent (previous) node.
        /// </summary>
        /// <param name="edge"></param>
        protected virtual void OnTreeEdge(InteractionEdge edge)
        {
        }

        /// <summary>
        /// Called when a new playthrough is started
        /// </summary>
        /// <param name="playthroughNum"></param>
        protected virtual void OnStartPlaythrough(int playthroughNum)
        {
        }

        /// <summary>
        /// Called when a playthrough ends
        /// </summary>
        /// <param name="playthroughNum"></param>
        protected virtual void OnCompletePlaythrough(int playthroughNum)
        {
        }

        /// <summary>
        /// Called when a playthrough through a scene ends
        /// </summary>
        /// <param name="scene"></param>
        protected virtual void OnSceneComplete(Scene scene)
        {
        }
    }
}

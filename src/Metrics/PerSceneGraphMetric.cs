using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;


namespace JalteNia.Assistant.Metrics
{
    ///The overall total of a PerSceneGraphMetric will be divided by the number of scenes
    public abstract class PerSceneGraphMetric<T> : IScenarioMetric
    {
        protected IGraphStore graphStore;

        private int numGraphs;
        private int finishedNum;
        private double metricValue;

        public event CalculationFinishedEvent CalculationFinished;

        protected PerSceneGraphMetric(IGraphStore store)
        {
            graphStore = store;
        }

        /// <summary>
        /// Performs the calculation of this metric given the scenario
        /// </summary>
        /// <param name="scenario"></param>
        public void Calculate(Scenario scenario)
        {
            finishedNum = 0;
            metricValue = 0;
            SceneGraph graph = scenario.GetSceneGraph(graphStore);
            this.numGraphs = graph.NumScenes;
            if (numGraphs == 0)
            {
                // No scene will accumulate a value, so the empty total is reported at once.
                OnCalculationFinished(0);
            }
            foreach (Scene scene in graph.GetScenes())
            {
                T sceneGraph = GetGraph(scene);
                CalculateForGraph(sceneGraph);
            }
        }

        /// <summary>
        /// Get the associated graph for the given scene
        /// </summary>
        /// <param name="scene"></param>
        /// <returns></returns>
        protected abstract T GetGraph(Scene scene);

        /// <summary>
        /// Perform the calculation for this metric on the given graph.
        /// </summary>
        /// <param name="graph"></param>
        protected abstract void CalculateForGraph(T graph);

        /// <summary>
        /// Divide the total value accumulated over all graphs by some arbitrary divisor
        /// </summary>
        /// <param name="total"></param>
        /// <param name="numGraphs"></param>
        /// <returns></returns>
        protected virtual double ModifyTotal(double total, int numGraphs)
        {
            return total / numGraphs;
        }

        /// <summary>
        /// Used to add the value of a metric calculated on a single scene's graph into the overall total.
        ///
        /// When all calculations have finished, calls OnCalculationFinished
        /// </summary>
        /// <param name="value"></param>
        protected virtual void AccumulateMetric(double value)
        {
            finishedNum++;
            metricValue += value;
            //Check to see whether or not all the graphs are done being analyzed
            if (finishedNum >= numGraphs)
            {
                double result = ModifyTotal(metricValue, numGraphs);
                OnCalculationFinished(result);
            }
        }

        /// <summary>
        /// Invokes the CalculationFinished event
        /// </summary>
        /// <param name="result"></param>
        private void OnCalculationFinished(double result)
        {
            if (CalculationFinished != null)
            {
                CalculationFinished(result);
            }
        }
    }
}

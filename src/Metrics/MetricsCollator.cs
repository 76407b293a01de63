/*
 * Runs a set of named metrics on one scenario and raises Finished once every metric has reported.
 * Run first subscribes one handler per metric, then calls Calculate on each. Each handler records
 * the result, unsubscribes itself and drops its pending entry, and the last drop raises Finished.
 * A non-empty resultFuncs marks a run in progress.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using UnityEngine.Assertions;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class MetricsCollator
     {
        private IDictionary<string, IScenarioMetric> metrics = new Dictionary<string, IScenarioMetric>();
        private IDictionary<string, CalculationFinishedEvent> resultFuncs = new Dictionary<string, CalculationFinishedEvent>();

        private MetricResultsCollection metricResults = new MetricResultsCollection();

        public MetricsCollator()
        {}

        public MetricResultsCollection Results { get { return metricResults; } }

        public event MetricsFinishedEvent Finished;

        public void OnFinished()
        {
            if(Finished != null)
                Finished();
        }

        /// <summary>
        /// Names must be unique, because Dictionary.Add throws ArgumentException on a repeated
        /// name.
        /// </summary>
        public void RegisterMetric(string name, IScenarioMetric metric)
        {
            metrics.Add(name, metric);
        }

        private void OnMetricComplete(string name, double result)
        {
            CalculationFinishedEvent resultFunc;
            // A name with no pending handler is ignored, so a second report from the same metric
            // never reaches metricResults.Add.
            if(!resultFuncs.TryGetValue(name, out resultFunc))
                return;

            resultFuncs.Remove(name);
            metricResults.Add(name, result);

            IScenarioMetric metric;
            if(!metrics.TryGetValue(name, out metric))
                return;
            metric.CalculationFinished -= resultFunc;
            if(resultFuncs.Count == 0)
                OnFinished();
        }

        public void Run(Scenario scenario)
        {
            if(resultFuncs.Count > 0)
                throw new InvalidOperationException("Already running.");

            // All handlers are subscribed before any Calculate call, so a metric that reports
            // synchronously cannot empty resultFuncs and raise Finished early.
            RegisterResultFuncs();

            foreach (var metric in metrics)
            {
                try
                {
                    metric.Value.Calculate(scenario);
                }
                catch (Exception e)
                {
                    // The original exception is kept as the inner exception, and metrics after the
                    // failing one are not calculated.
                    throw new Exception("Error while calculating metrics for scenario: " + scenario.ID, e);
                }
            }
        }

        private void RegisterResultFuncs()
        {
            foreach (var metric in metrics)
            {
                // The foreach variable is fresh on each iteration, so each closure reports its own
                // metric's name.
                CalculationFinishedEvent resultFunc = (result)=>OnMetricComplete(metric.Key, result);
                resultFuncs.Add(metric.Key, resultFunc);
                metric.Value.CalculationFinished += resultFunc;
            }
        }
    }
}

/*
 * Runs metrics over many scenarios and gathers each scenario's results by ID, raising Finished
 * when the last scenario completes. Every scenario gets a new MetricsCollator and a new metric set
 * from metricsBuilder, so no metric state crosses scenarios. A collator's Finished stores its
 * Results and removes the scenario from the pending set.
 */
using System;
using System.Collections.Generic;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public class MultiScenarioMetricsAnalyzer
    {
        private Func<IDictionary<string, IScenarioMetric>> metricsBuilder;
        private HashSet<string> pendingScenarios = new HashSet<string>();
        
        public MetricsFinishedEvent Finished;
        
        private IDictionary<string, MetricResultsCollection> results = new Dictionary<string, MetricResultsCollection>();

        public MultiScenarioMetricsAnalyzer(Func<IDictionary<string, IScenarioMetric>> metricsBuilder)
        {
            this.metricsBuilder = metricsBuilder;
        }
        
        public IDictionary<string, MetricResultsCollection> Results { get { return results; } }

        public void AnalyzeMetrics(IEnumerable<Scenario> scenarios)
        {
            // All IDs are marked pending before any run starts, so a scenario that finishes
            // synchronously inside Run cannot empty the set and raise Finished early. With no
            // scenarios, Finished is never raised.
            foreach (var scenario in scenarios)
                pendingScenarios.Add(scenario.ID);
            
            foreach (var scenario in scenarios)
            {
                var metricsCollator = new MetricsCollator();
                var metrics = metricsBuilder();
                foreach (var metric in metrics)
                {
                    metricsCollator.RegisterMetric(metric.Key, metric.Value);
                }
                // The lambda captures this iteration's scenario and collator, so each completion
                // is stored under its own ID.
                metricsCollator.Finished += ()=>OnFinishedScenario(scenario.ID, metricsCollator);
                metricsCollator.Run(scenario);
            }
        }
        
        private void OnFinishedScenario(string ID, MetricsCollator metricsCollator)
        {
            // Dictionary.Add throws ArgumentException if results already exist for this ID.
            results.Add(ID, metricsCollator.Results);
            
            pendingScenarios.Remove(ID);
            if(pendingScenarios.Count == 0)
                OnFinished();
        }
        
        private void OnFinished()
        {
            if(Finished != null)
                Finished();
        }
        
        public bool TryGetResults(string scenarioID, out MetricResultsCollection resultMetrics)
        {
            return results.TryGetValue(scenarioID, out resultMetrics);
        }
    }
}

using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.Metrics
{
    public delegate void CalculationFinishedEvent(double result);

    public delegate void MetricsFinishedEvent();

    public interface IScenarioMetric
    {
        /// <summary>
        /// Raises CalculationFinished with the result once the whole scenario is measured.
        /// </summary>
        void Calculate(Scenario scenario);

        event CalculationFinishedEvent CalculationFinished;
    }
}

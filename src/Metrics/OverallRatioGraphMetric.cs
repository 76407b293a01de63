/*
 * Divides the total summed over all scenes by a denominator that subclasses build with
 * AccumulateRatioDenominator, instead of by the number of scenes.
 */
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.Metrics
{
    /// <summary>
    /// Like a PerSceneGraphMetric, but operates as a ratio
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public abstract class OverallRatioGraphMetric<T> : PerSceneGraphMetric<T>
    {
        private double denominatorValue;

        protected OverallRatioGraphMetric(IGraphStore store) : base(store)
        {
        }

        protected virtual void AccumulateRatioDenominator(double value)
        {
            denominatorValue += value;
        }

        protected override double ModifyTotal(double total, int numGraphs)
        {
            // A denominator of zero or less becomes 1, so the raw total is reported; for example,
            // a total of 12 gives 12.
            if (denominatorValue <= 0)
            {
                denominatorValue = 1;
            }

            double result = total / denominatorValue;
            // Reset so that the next Calculate starts the denominator from zero.
            denominatorValue = 0;
            return result;
        }
    }
}

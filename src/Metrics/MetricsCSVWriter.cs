/*
 * Writes the results of several scenarios to one CSV file, with a header row of metric names and
 * one row per scenario. Column order comes from the key order of the first scenario's collection,
 * and every cell, including the last in a row, is followed by a comma.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using UnityEngine.Assertions;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace JalteNia.Assistant.Metrics
{
    public class MetricsCSVWriter
    {
        public MetricsCSVWriter()
        {
        }

        private string ResultFilename { get { return "MetricsResults.csv"; } }

        /// <summary>
        /// metricsCollections must not be empty, because First throws InvalidOperationException on
        /// an empty dictionary.
        /// </summary>
        public void Write(string path, IDictionary<string, MetricResultsCollection> metricsCollections)
        {
            // scenario,      ,      ,
            // AnimationMetric, AssetMetric, MuteTimeMetric
            // 15, 25, 12

            List<string> sortedResultTypes = metricsCollections.First().Value.Keys.ToList();

            StringBuilder fileText = new StringBuilder();

            // Write scenario header
            fileText.Append("scenario,");
            foreach (var type in sortedResultTypes)
                fileText.AppendFormat("{0},", type);
            fileText.AppendLine();
            // Write each metric value
            foreach (var metrics in metricsCollections)
            {
                fileText.AppendFormat("{0},", metrics.Key);
                foreach (var resultType in sortedResultTypes)
                {
                    double result;
                    // A metric this scenario lacks writes no cell, and nothing is left in its
                    // place in the row.
                    if(!metrics.Value.TryGetValue(resultType, out result))
                        continue;
                    // Invariant culture keeps the decimal point a period, so 0.5 never becomes 0,5
                    // and splits into two cells.
                    fileText.AppendFormat(CultureInfo.InvariantCulture, "{0},", result);
                }
                fileText.AppendLine();
            }

            Write(path, fileText.ToString());
        }

        private void Write(string path, string finalString)
        {
            // CreateText replaces any existing MetricsResults.csv in that folder, and Close
            // flushes the text to disk.
            var statsFile = File.CreateText(Path.Combine(path, ResultFilename));
            statsFile.WriteLine(finalString);
            statsFile.Close();
        }
    }
}

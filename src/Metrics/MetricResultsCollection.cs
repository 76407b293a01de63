/*
 * Maps metric names to their numeric results by forwarding every IDictionary member to a private
 * Dictionary<string, double>. MetricsCollator adds one entry per finished metric. MetricsCSVWriter
 * reads a collection's keys to lay out its columns and uses TryGetValue to fill the cells.
 */
using System;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using UnityEngine.Assertions;
using System.Collections.Generic;

namespace JalteNia.Assistant.Metrics
{
    public class MetricResultsCollection : IDictionary<string, double>
    {
        /// <summary>
        /// The Keys and Values collections returned below are live views of this dictionary, not
        /// copies.
        /// </summary>
        private IDictionary<string, double> results = new Dictionary<string, double>();
        
        /// <summary>
        /// Reading a missing key throws KeyNotFoundException, while writing adds the key or
        /// overwrites its value without error.
        /// </summary>
        public double this[string key]
        {
            get { return results[key]; }
            set { results[key] = value; }
        }
        
        public ICollection<string> Keys
        {
            get { return results.Keys; }
        }
        
        public ICollection<double> Values
        {
            get { return results.Values; }
        }
        
        public int Count
        {
            get { return results.Count; }
        }
        
        public bool IsReadOnly
        {
            get { return results.IsReadOnly; }
        }
        
        /// <summary>
        /// Adding a key that is already present throws ArgumentException, unlike the indexer
        /// setter.
        /// </summary>
        public void Add(string key, double value)
        {
            results.Add(key, value);
        }
        
        public void Add(KeyValuePair<string, double> item)
        {
            results.Add(item);
        }
        
        public void Clear()
        {
            results.Clear();
        }
        
        /// <summary>
        /// Matches only when both the key and the value are equal.
        /// </summary>
        public bool Contains(KeyValuePair<string, double> item)
        {
            return results.Contains(item);
        }
        
        public bool ContainsKey(string key)
        {
            return results.ContainsKey(key);
        }
        
        public void CopyTo(KeyValuePair<string, double>[] array, int arrayIndex)
        {
            results.CopyTo(array, arrayIndex);
        }
        
        public IEnumerator<KeyValuePair<string, double>> GetEnumerator()
        {
            return results.GetEnumerator();
        }
        
        public bool Remove(string key)
        {
            return results.Remove(key);
        }
        
        public bool Remove(KeyValuePair<string, double> item)
        {
            return results.Remove(item);
        }
        
        /// <summary>
        /// For a missing key this returns false and sets value to 0.
        /// </summary>
        public bool TryGetValue(string key, out double value)
        {
            return results.TryGetValue(key, out value);
        }
        
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return results.GetEnumerator();
        }
    }
}

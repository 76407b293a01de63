/*
 * Wraps a string-keyed dictionary of ScriptNodeSerializationData behind the IDictionary interface,
 * and every member forwards directly to that inner dictionary, so the class behaves exactly like a
 * plain Dictionary of script nodes keyed by string.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class ScriptSerializationData : IDictionary<string, ScriptNodeSerializationData>
	{
		/// <summary>
		/// Created in the constructor and never reassigned, so it is never null and all reads and
		/// writes of this object share this one store.
		/// </summary>
		private IDictionary<string, ScriptNodeSerializationData> nodes;

		public ScriptSerializationData()
		{
			this.nodes = new Dictionary<string, ScriptNodeSerializationData>();
		}

		/// <summary>
		/// The getter throws KeyNotFoundException for an absent key, while the setter adds a new
		/// entry or replaces an existing one.
		/// </summary>
		public ScriptNodeSerializationData this[string key]
		{
			get
			{
				return this.nodes[key];
			}
			set
			{
				this.nodes[key] = value;
			}
		}

		public ICollection<string> Keys
		{
			get
			{
				return this.nodes.Keys;
			}
		}

		public ICollection<ScriptNodeSerializationData> Values
		{
			get
			{
				return this.nodes.Values;
			}
		}

		public int Count
		{
			get
			{
				return this.nodes.Count;
			}
		}

		public bool IsReadOnly
		{
			get
			{
				return this.nodes.IsReadOnly;
			}
		}

		/// <summary>
		/// Throws ArgumentException if the key is already present; use the indexer to overwrite
		/// instead.
		/// </summary>
		public void Add(string key, ScriptNodeSerializationData value)
		{
			this.nodes.Add(key, value);
		}

		public void Add(KeyValuePair<string, ScriptNodeSerializationData> item)
		{
			this.nodes.Add(item);
		}

		public void Clear()
		{
			this.nodes.Clear();
		}

		public bool Contains(KeyValuePair<string, ScriptNodeSerializationData> item)
		{
			return this.nodes.Contains(item);
		}

		public bool ContainsKey(string key)
		{
			return this.nodes.ContainsKey(key);
		}

		public void CopyTo(KeyValuePair<string, ScriptNodeSerializationData>[] array, int arrayIndex)
		{
			this.nodes.CopyTo(array, arrayIndex);
		}

		public IEnumerator<KeyValuePair<string, ScriptNodeSerializationData>> GetEnumerator()
		{
			return this.nodes.GetEnumerator();
		}

		/// <summary>
		/// Returns false rather than throwing when the key is absent.
		/// </summary>
		public bool Remove(string key)
		{
			return this.nodes.Remove(key);
		}

		public bool Remove(KeyValuePair<string, ScriptNodeSerializationData> item)
		{
			return this.nodes.Remove(item);
		}

		public bool TryGetValue(string key, out ScriptNodeSerializationData value)
		{
			return this.nodes.TryGetValue(key, out value);
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return this.nodes.GetEnumerator();
		}
	}
}

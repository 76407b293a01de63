/*
 * Maps script nodes to interaction subgraphs, each holding an entry and an exit interaction node.
 * The IDictionary members pass straight through to a private Dictionary. The Register methods
 * create a subgraph the first time a script node is seen and then set one or both ends, so entry
 * and exit can be registered in either order and on the same shared subgraph. The TryGet methods
 * report whether the script node has any mapping at all, not whether the requested end was ever
 * set.
 */
using System.Collections;
using System.Collections.Generic;

using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
    public class ScriptToInteractionMapping : IDictionary<ScriptNode, InteractionMapSubgraph>
    {
        /// <summary>
        /// Backing store for every IDictionary member below; the Register methods also write into
        /// it directly.
        /// </summary>
        private IDictionary<ScriptNode, InteractionMapSubgraph> storageDict =
            new Dictionary<ScriptNode, InteractionMapSubgraph>();

        public ICollection<ScriptNode> Keys => storageDict.Keys;
        public ICollection<InteractionMapSubgraph> Values => storageDict.Values;
        public int Count => storageDict.Count;

        /// <summary>
        /// Reports the Dictionary's own flag, which is false, so the mapping can always be
        /// modified.
        /// </summary>
        public bool IsReadOnly => storageDict.IsReadOnly;

        public InteractionMapSubgraph this[ScriptNode key]
        {
            get => storageDict[key];
            // Setting through the indexer replaces the whole subgraph, discarding any entry or
            // exit registered earlier for that key.
            set => storageDict[key] = value;
        }

        /// <summary>
        /// Dictionary.Add throws ArgumentException on a duplicate key, whereas the Register methods
        /// merge into an existing subgraph.
        /// </summary>
        public void Add(ScriptNode key, InteractionMapSubgraph value)
        {
            storageDict.Add(key, value);
        }

        public bool ContainsKey(ScriptNode key)
        {
            return storageDict.ContainsKey(key);
        }

        public bool Remove(ScriptNode key)
        {
            return storageDict.Remove(key);
        }

        public bool TryGetValue(ScriptNode key, out InteractionMapSubgraph value)
        {
            return storageDict.TryGetValue(key, out value);
        }

        public void Add(KeyValuePair<ScriptNode, InteractionMapSubgraph> item)
        {
            storageDict.Add(item);
        }

        public void Clear()
        {
            storageDict.Clear();
        }

        public bool Contains(KeyValuePair<ScriptNode, InteractionMapSubgraph> item)
        {
            return storageDict.Contains(item);
        }

        public void CopyTo(KeyValuePair<ScriptNode, InteractionMapSubgraph>[] array, int arrayIndex)
        {
            storageDict.CopyTo(array, arrayIndex);
        }

        public bool Remove(KeyValuePair<ScriptNode, InteractionMapSubgraph> item)
        {
            return storageDict.Remove(item);
        }

        public IEnumerator<KeyValuePair<ScriptNode, InteractionMapSubgraph>> GetEnumerator()
        {
            return storageDict.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return storageDict.GetEnumerator();
        }

        /// <summary>
        /// Reuses the existing subgraph when there is one, so a prior RegisterExitPoint for the
        /// same script node is kept.
        /// </summary>
        public void RegisterEntryPoint(ScriptNode scriptNode, InteractionNode interactionNode)
        {
            if (!storageDict.TryGetValue(scriptNode, out var mapping))
            {
                mapping = new InteractionMapSubgraph();
                storageDict.Add(scriptNode, mapping);
            }

            // Overwrites any earlier entry node for this script node and leaves the exit
            // untouched.
            mapping.EntryNode = interactionNode;
        }

        public void RegisterExitPoint(ScriptNode scriptNode, InteractionNode interactionNode)
        {
            if (!storageDict.TryGetValue(scriptNode, out var mapping))
            {
                mapping = new InteractionMapSubgraph();
                storageDict.Add(scriptNode, mapping);
            }

            mapping.ExitNode = interactionNode;
        }

        /// <summary>
        /// Used when one interaction node stands for the whole script node: the same node becomes
        /// both entry and exit, replacing both previous ends.
        /// </summary>
        public void RegisterSingleNodeSubgraph(ScriptNode scriptNode, InteractionNode interactionNode)
        {
            if (!storageDict.TryGetValue(scriptNode, out var mapping))
            {
                mapping = new InteractionMapSubgraph();
                storageDict.Add(scriptNode, mapping);
            }

            mapping.EntryNode = interactionNode;
            mapping.ExitNode = interactionNode;
        }

        public bool TryGetExitPoint(
            ScriptNode scriptNode,
            out InteractionNode interactionNode)
        {
            // Returns true for any mapped script node, even one registered only through
            // RegisterEntryPoint, in which case the output is whatever ExitNode value that
            // subgraph holds.
            if (storageDict.TryGetValue(scriptNode, out var mapping))
            {
                interactionNode = mapping.ExitNode;
                return true;
            }
            else
            {
                // An unmapped script node yields null together with false.
                interactionNode = null;
                return false;
            }
        }

        public bool TryGetEntryPoint(
            ScriptNode scriptNode,
            out InteractionNode interactionNode)
        {
            // Returns true for any mapped script node, even one registered only as an exit point.
            if (storageDict.TryGetValue(scriptNode, out var mapping))
            {
                interactionNode = mapping.EntryNode;
                return true;
            }
            else
            {
                interactionNode = null;
                return false;
            }
        }
    }
}

/*
 * Builds a script graph in two passes. The first pass creates a vertex for each serialized node
 * and checks it against its type definition. The second pass adds edges from each node's successor
 * keys. Successors come from the node type: choice nodes use their choice indices unless they take
 * open responses, "if" nodes use their branch indices, and every other node uses its "next"
 * property. A negative index means there is no successor.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;
using QuickGraph;

using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class ScriptGraphJsonLoadingExtensions
	{
		public static ScriptGraph FromSerializationData(this ScriptGraph scriptGraph, ScriptSerializationData scriptData, ScriptNodeDefCollection nodeDefs)
		{
			return scriptGraph
				.CreateVertices(scriptData, nodeDefs)
				.CreateEdges();
		}

		/// <summary>
		/// All vertices must exist before CreateEdges runs, because edge targets are looked up
		/// among the existing vertices.
		/// </summary>
		public static ScriptGraph CreateVertices(this ScriptGraph scriptGraph, ScriptSerializationData scriptData, ScriptNodeDefCollection nodeDefs)
		{
			// create vertices (context) first
			foreach( var pair in scriptData )
			{
				var r = new ScriptNode(pair.Key)
					.FromSerializationData(pair.Value, nodeDefs);

				scriptGraph.Graph.AddVertex(r);
			}

			return scriptGraph;
		}

		public static ScriptGraph CreateEdges(this ScriptGraph scriptGraph)
		{
			// now connect edges (transitions)
			foreach( var vertex in scriptGraph.Graph.Vertices )
			{
				scriptGraph.CreateEdgesForVertex(vertex);
			}

			return scriptGraph;
		}

		public static ScriptGraph CreateEdgesForVertex(this ScriptGraph scriptGraph, ScriptNode vertex)
		{
			foreach( var nextNodeKey in vertex.GetNextNodes() )
			{
				// The lookup uses a probe node built only from the key. A key with no matching
				// vertex is logged and skipped rather than failing the build.
				if( !scriptGraph.TryGetVertex(new ScriptNode(nextNodeKey), out ScriptNode nextVertex) )
				{
					UnityEngine.Debug.LogWarning("Next Script Node not found: " + nextNodeKey);
					continue;
				}

				scriptGraph.Graph.AddEdge(new Edge<ScriptNode>(vertex, nextVertex));
			}

			return scriptGraph;
		}

		public static IEnumerable<string> GetNextNodes(this ScriptNode node)
		{
			switch( node.Type )
			{
				case "choice":
					return node.GetNextNodesChoice();
				case "if":
					return node.GetNextNodesBranch();
				default:
					return node.GetNextNodesStandard();
			}
		}

		public static IEnumerable<string> GetNextNodesChoice(this ScriptNode node)
		{
			// if the choice is a free response, the validation happens at runtime
			// otherwise we would know which nodes could be hit
			string choiceType = node.GetProperty<StringProperty>("choiceType").Val;

			// An open response can lead anywhere that is checked at runtime, so only the node's
			// "next" link is known here.
			if( choiceType.Equals("open_response") )
			{
				return node.GetNextNodesStandard();
			}
			else
			{
				HashSet<string> nextNodeKeys = new HashSet<string>();

				if( !node.TryGetProperty<ChoicesProperty>("choices", out ChoicesProperty choiceProp) )
				{ 
					return nextNodeKeys;
				}

				foreach( var choice in choiceProp.Choices )
				{
					// Negative indices mark choices with no target node. For example, indices 2,
					// -1 and 2 give a single successor key, the Val of 2.
					if( choice.Index.IntValue < 0 )
					{
						continue;
					}

					nextNodeKeys.Add(choice.Index.Val);
				}

				return nextNodeKeys;
			}
		}

		public static IEnumerable<string> GetNextNodesBranch(this ScriptNode node)
		{
			HashSet<string> nextNodeKeys = new HashSet<string>();

			// Branch targets for "if" nodes are also stored under "choices", but as a
			// ConditionalProperty. A node without one gets no outgoing edges.
			if( !node.TryGetProperty<ConditionalProperty>("choices", out ConditionalProperty choiceProp) )
			{
				return nextNodeKeys;
			}

			foreach( var choice in choiceProp.Branches )
			{
				if( choice.Index.IntValue < 0 )
				{
					continue;
				}

				nextNodeKeys.Add(choice.Index.Val);
			}
			return nextNodeKeys;
		}

		public static IEnumerable<string> GetNextNodesStandard(this ScriptNode node)
		{
			HashSet<string> nextNodeKeys = new HashSet<string>();

			if( node.TryGetProperty("next", out IntProperty next) )
			{
				// A "next" of -1, for example, adds no key, so the node has no outgoing edge.
				if( next.IntValue >= 0 )
				{
					nextNodeKeys.Add(next.Val);
				}
			}

			return nextNodeKeys;
		}
	}
}

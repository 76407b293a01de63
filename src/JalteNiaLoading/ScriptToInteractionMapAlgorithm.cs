/*
 * Translates a script graph into an interaction map by running a depth-first search over the
 * script graph and turning each script node into one interaction node, or two for a choice that
 * has content. scriptToInteractionMap records the entry and exit interaction node of every script
 * node built so far, so each script edge becomes an edge from its source's exit to its target's
 * entry. Call and function nodes get extra edges that link callers to function entries in
 * whichever order they are visited. When the search finishes, NonInteraction nodes are merged away
 * and InteractionMapPostProcAlgorithm runs on the result, which is written into the caller's map.
 */
using QuickGraph;
using QuickGraph.Algorithms;
using QuickGraph.Algorithms.Search;
using QuickGraph.Algorithms.Services;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System;
using System.Collections.Generic;
using System.Linq;


namespace JalteNia.Assistant.JalteNiaLoading
{
	public class ScriptToInteractionMapAlgorithm : AlgorithmBase<IBidirectionalGraph<ScriptNode, IEdge<ScriptNode>>>
	{
		////////////////////////////////
		// Fields

		private IEdgeIDGenerator<InteractionNode, InteractionEdge> edgeIDGen;
		private IObjectIDGenerator<InteractionNode> nodeIDGen;

		/// <summary>
		/// Consulted before building any subgraph so that no script node is converted twice; choice
		/// nodes with content have different entry and exit nodes here.
		/// </summary>
		private ScriptToInteractionMapping scriptToInteractionMap = new ScriptToInteractionMapping();

		////////////////////////////////
		// Ctors

		public ScriptToInteractionMapAlgorithm
			(InteractionMap interactionMapToFill, ScriptGraph visitedGraph,
			IEdgeIDGenerator<InteractionNode, InteractionEdge> edgeIDGen = null,
			IObjectIDGenerator<InteractionNode> nodeIDGen = null)
			: base(visitedGraph.Graph)
		{

			// Missing ID generators fall back to sequential ones, so IDs are unique within this
			// run.
			this.edgeIDGen = edgeIDGen;
			if (this.edgeIDGen == null)
			{
				this.edgeIDGen = new SequentialEdgeIDGenerator<InteractionNode, InteractionEdge>();
			}

			this.nodeIDGen = nodeIDGen;
			if (this.nodeIDGen == null)
			{
				this.nodeIDGen = new SequentialObjectIDGenerator<InteractionNode>();
			}

			// The caller's map is filled in place, so any vertices it already holds stay alongside
			// the new ones.
			this.ResultMap = interactionMapToFill;
		}

		public ScriptToInteractionMapAlgorithm
			(InteractionMap interactionMapToFill, IAlgorithmComponent host, ScriptGraph visitedGraph,
			IEdgeIDGenerator<InteractionNode, InteractionEdge> edgeIDGen = null,
			IObjectIDGenerator<InteractionNode> nodeIDGen = null)
			: base(host, visitedGraph.Graph)
		{

			this.edgeIDGen = edgeIDGen;
			if (this.edgeIDGen == null)
			{
				this.edgeIDGen = new SequentialEdgeIDGenerator<InteractionNode, InteractionEdge>();
			}

			this.nodeIDGen = nodeIDGen;
			if (this.nodeIDGen == null)
			{
				this.nodeIDGen = new SequentialObjectIDGenerator<InteractionNode>();
			}

			this.ResultMap = interactionMapToFill;
		}

		////////////////////////////////
		// Properties

		public InteractionMap ResultMap { get; private set; }

		////////////////////////////////
		// Implementation of AlgorithmBase

		protected override void InternalCompute()
		{
			// The colour dictionary is presized to the vertex count, and passing this as host ties
			// the search to this algorithm's state.
			DepthFirstSearchAlgorithm<ScriptNode, IEdge<ScriptNode>> dfs =
				new DepthFirstSearchAlgorithm<ScriptNode, IEdge<ScriptNode>>
				(this, VisitedGraph, new Dictionary<ScriptNode, GraphColor>(this.VisitedGraph.VertexCount));

			// StartVertex fires for each search root, and the three edge events together cover
			// every edge the search examines, so each script edge yields an interaction edge.
			dfs.StartVertex += OnStartVertex;
			dfs.TreeEdge += OnTreeEdge;
			dfs.BackEdge += OnBackEdge;
			dfs.ForwardOrCrossEdge += OnForwardOrCrossEdge;
			// Post-processing is hooked to Finished so node merging only starts once every edge
			// has been translated.
			dfs.Finished += this.PostProc;
			dfs.Compute();
		}

		#region Algorithm methods

		/// <summary>
		/// Finalises the ScriptToInteractionMap graph by applying some
		/// edge- and node-specific post-processing algorithms.
		/// </summary>
		private void PostProc(object sender, System.EventArgs args)
		{
			// The ScriptToInteractionMapAlgorithm creates nodes that have a non-interaction type.
			// These nodes are removed and their incoming and outgoing edges are merged,
			// so that their predecessors are linked directly to their successors.

			var listOfVertices = new List<InteractionNode>(this.ResultMap.Graph.Vertices);

			// Iterates a snapshot because RemoveNode changes the graph's vertex set.
			foreach (var vertex in listOfVertices)
			{
				if(vertex.NodeType == InteractionNode.Type.NonInteraction)
				{
					RemoveNode(vertex);
				}
			}

			var ipPostProcAlgo = new InteractionMapPostProcAlgorithm(this.ResultMap);
			ipPostProcAlgo.Compute();
		}

		/// <summary>
		/// MergeVertex links every predecessor of the node to every successor using CreateEdge and
		/// then drops the node; for example, A→N→B and A→N→C become A→B and A→C. The cast requires
		/// ResultMap.Graph to be a BidirectionalGraph.
		/// </summary>
		private void RemoveNode(InteractionNode node)
		{
			EdgeFactory<InteractionNode, InteractionEdge> factory =
				new EdgeFactory<InteractionNode, InteractionEdge>(CreateEdge);

			((BidirectionalGraph<InteractionNode, InteractionEdge>)this.ResultMap.Graph).MergeVertex(node, factory);
		}

		/// <summary>
		/// A merged edge is a Choice when its source is an InteractionPoint and Direct otherwise,
		/// the same rule CreateDirectEdge uses.
		/// </summary>
		private InteractionEdge CreateEdge(InteractionNode first, InteractionNode second)
		{
			var edge = (first.NodeType == InteractionNode.Type.InteractionPoint) ?
			new InteractionEdge(InteractionEdge.Type.Choice, first, second) : // Build choice edge if the first node is a Interaction point
			new InteractionEdge(InteractionEdge.Type.Direct, first, second); // otherwise direct.

			edge.SetID(GenerateEdgeID(edge));
			return edge;
		}

		private void OnStartVertex(ScriptNode scriptNode)
		{
			InteractionNode currentEntry;

			// New start node?
			if (!this.scriptToInteractionMap.TryGetEntryPoint(scriptNode, out currentEntry))
			{
				currentEntry = this.BuildInteractionSubgraph(scriptNode);
			}

			if (scriptNode.Type.Equals("customfunction")){
				BuildCustomFunctionEdges(scriptNode, currentEntry);
			}
		}

		/// <summary>
		/// Links each already-mapped caller whose functionDetail matches this function's
		/// functionName to the function's entry; callers mapped later are linked from their own
		/// side by BuildCallFunctionEdges.
		/// </summary>
		private void BuildCustomFunctionEdges(ScriptNode scriptNode, InteractionNode customFunctionEntry){
			var listOfCallFunctionSourceNodes = VisitedGraph.Vertices.Where( vertex  => 
				vertex.Type.Equals("callfunction") &&
				vertex.GetProperty<StringProperty>("functionType").Val.Equals("CustomFunction") &&
				vertex.GetProperty<StringProperty>("functionDetail").Val.Equals(scriptNode.GetProperty<StringProperty>("functionName").Val)
			);

			foreach(var callFunctionNode in listOfCallFunctionSourceNodes){
				InteractionNode callExitPoint;
				// Callers not yet converted are skipped here.
				if(scriptToInteractionMap.TryGetExitPoint(callFunctionNode, out callExitPoint)){
					var callFunctionNodeNewEdge = CreateDirectEdge(callExitPoint, customFunctionEntry);
					this.ResultMap.Graph.AddEdge(callFunctionNodeNewEdge);
				}
			}
		}

		/// <summary>
		/// The counterpart of BuildCustomFunctionEdges: links the given node to the entry of every
		/// already-mapped customfunction named by this call's functionDetail.
		/// </summary>
		private void BuildCallFunctionEdges(ScriptNode scriptNode, InteractionNode interactionNode){
			// only processes custom functions
			if (!scriptNode.GetProperty<StringProperty>("functionType").Val.Equals("CustomFunction")){
				return;
			}

			var listOfCallFunctionNodes = VisitedGraph.Vertices.Where( vertex  => 
				vertex.Type.Equals("customfunction") &&
				vertex.GetProperty<StringProperty>("functionName").Val.Equals(scriptNode.GetProperty<StringProperty>("functionDetail").Val)
			);

			foreach(var callFunctionNode in listOfCallFunctionNodes){
				InteractionNode callEntryPoint;
				if(scriptToInteractionMap.TryGetEntryPoint(callFunctionNode, out callEntryPoint)){
					var callFunctionEntryNewEdge = CreateDirectEdge(interactionNode, callEntryPoint);
					this.ResultMap.Graph.AddEdge(callFunctionEntryNewEdge);
				}
			}
		}

		private void OnTreeEdge(IEdge<ScriptNode> edge)
		{

			BuildNodesAndEdge(edge);
		}

		/// <summary>
		/// The source's exit point and the target's entry point are looked up first, and only built
		/// when missing, so back, forward and cross edges, whose ends are already mapped, add just
		/// the connecting edge.
		/// </summary>
		private void BuildNodesAndEdge(IEdge<ScriptNode> edge){
			InteractionNode from;
			if (!this.scriptToInteractionMap.TryGetExitPoint(edge.Source, out from))
			{
				from = this.BuildInteractionSubgraph(edge.Source);
			}

			InteractionNode to;
			if (!this.scriptToInteractionMap.TryGetEntryPoint(edge.Target, out to))
			{
				// No subgraph has been constructed. Record a new one.
				to = this.BuildInteractionSubgraph(edge.Target);

				if (null == to)
				{
					this.scriptToInteractionMap.RegisterSingleNodeSubgraph(edge.Target, from);

					if (edge.Target.Type.Equals("callfunction")){
						BuildCallFunctionEdges(edge.Target, from);
					}			

					return;
				}
			}

			var forwardEdge = this.CreateDirectEdge(from, to);

			// Call nodes are linked to their function from their entry point; for a non-choice
			// node the entry and exit are the same node.
			if (edge.Target.Type.Equals("callfunction")){
				BuildCallFunctionEdges(edge.Target, to);
			}

			this.ResultMap.Graph.AddEdge(forwardEdge);
		}

		/// <summary>
		/// Source type decides the edge kind, so every edge leaving an InteractionPoint is a Choice
		/// edge.
		/// </summary>
		private InteractionEdge CreateDirectEdge(InteractionNode source, InteractionNode target){
			InteractionEdge forwardEdge = (source.NodeType.Equals(InteractionNode.Type.InteractionPoint)) ?
				new InteractionEdge(InteractionEdge.Type.Choice, source, target) : // Build choice edge if the current node is a Interaction point
				new InteractionEdge(InteractionEdge.Type.Direct, source, target);

			forwardEdge.SetID(GenerateEdgeID(forwardEdge));

			return forwardEdge;
		}

		/// <summary>
		/// A back edge closes a loop; it is translated like any other edge, so loops remain in the
		/// interaction map.
		/// </summary>
		private void OnBackEdge(IEdge<ScriptNode> edge)
		{
			BuildNodesAndEdge(edge);
		}

		private void OnForwardOrCrossEdge(IEdge<ScriptNode> edge)
		{
			BuildNodesAndEdge(edge);
		}

		/// <summary>
		/// Picks the interaction node type from the script node type: a TimePassed event becomes
		/// Event and any other event becomes InteractionPoint, end becomes End, action with ID "0"
		/// becomes Start and other actions Unknown, dialogue and sound become Unknown, a random if
		/// becomes Event, and a non-random if or any other type becomes NonInteraction, which
		/// PostProc later merges away.
		/// </summary>
		private InteractionNode BuildInteractionSubgraph(ScriptNode scriptNode)
		{
			InteractionNode interactionNode = null;

			switch (scriptNode.Type)
			{
				case "event":
				StringProperty eventTypeProp;
				// An event without an eventType property falls through to InteractionPoint.
				if ( scriptNode.TryGetProperty<StringProperty>("eventType", out eventTypeProp) && 
					eventTypeProp.Val.Equals("TimePassed"))
				{
					interactionNode = this.InitAndAdd(InteractionNode.Type.Event, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				else
				{
					interactionNode = this.InitAndAdd(InteractionNode.Type.InteractionPoint, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				break;
				case "end":
				interactionNode = this.InitAndAdd(InteractionNode.Type.End, scriptNode);
				this.RegisterSingleNode(scriptNode, interactionNode);
				break;
				case "action":
				if (scriptNode.ID.Equals("0"))
				{
					interactionNode = this.InitAndAdd(InteractionNode.Type.Start, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				else
				{
					interactionNode = this.InitAndAdd(InteractionNode.Type.Unknown, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				break;

				case "dialogue":
				case "sound":
				interactionNode = this.InitAndAdd(InteractionNode.Type.Unknown, scriptNode);
				this.RegisterSingleNode(scriptNode, interactionNode);
				break;
				case "if":
				// If the if-statement is Random, then it is an interaction event otherwise it is non-interaction
				if(scriptNode.GetProperty<BoolProperty>("isRandom").BoolValue){
					interactionNode = this.InitAndAdd(InteractionNode.Type.Event, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				else{
					interactionNode = this.InitAndAdd(InteractionNode.Type.NonInteraction, scriptNode);
					this.RegisterSingleNode(scriptNode, interactionNode);
				}
				break;
				case "choice":
				interactionNode = this.BuildInteractionPointFromChoice(scriptNode);
				break;

				// This also covers call nodes; once they are merged away, their predecessors
				// connect straight to the function entries they were linked to.
				default:
				interactionNode = this.InitAndAdd(InteractionNode.Type.NonInteraction, scriptNode);
				this.RegisterSingleNode(scriptNode, interactionNode);
				break;
			}

			return interactionNode;
		}

		/// <summary>
		/// Every call adds a fresh vertex with no duplicate check, so callers must consult the
		/// mapping first.
		/// </summary>
		private InteractionNode InitAndAdd( InteractionNode.Type newNodeType, ScriptNode scriptNode )
		{
			InteractionNode newNode = new InteractionNode(newNodeType);
			this.GenerateVertexID(newNode);
			this.FillPropertiesFromScript(newNode, scriptNode);
			this.ResultMap.Graph.AddVertex(newNode);

			return newNode;
		}

		private void RegisterSingleNode(ScriptNode scriptNode, InteractionNode interactionNode)
		{
			this.scriptToInteractionMap.RegisterSingleNodeSubgraph(scriptNode, interactionNode);
		}

		/// <summary>
		/// A choice with content becomes an Unknown text node leading to an InteractionPoint:
		/// incoming edges reach the text node, and outgoing edges leave the InteractionPoint as
		/// Choice edges. The entry node is returned.
		/// </summary>
		private InteractionNode BuildInteractionPointFromChoice(ScriptNode scriptNode)
		{
			InteractionNode result = this.InitAndAdd(InteractionNode.Type.InteractionPoint, scriptNode);

			InteractionNode interactionNode;
			StringExpressionProperty content;
			// If a choice text exists => Converted to InteractionPoint + Dialogue node

			if (scriptNode.TryGetProperty("content", out content))
			{
				interactionNode = this.InitAndAdd(InteractionNode.Type.Unknown, scriptNode);
				// This inner edge is Direct because its source is the Unknown node.
				var newEdge = this.CreateDirectEdge(interactionNode, result);
				this.ResultMap.Graph.AddEdge(newEdge);
				this.scriptToInteractionMap.RegisterEntryPoint(scriptNode, interactionNode);
				this.scriptToInteractionMap.RegisterExitPoint(scriptNode, result);
			}
			else
			{
				interactionNode = result;
				this.RegisterSingleNode(scriptNode, result);
			}

			return interactionNode;
		}

		private void GenerateVertexID(InteractionNode vertex)
		{
			vertex.ID = this.nodeIDGen.GenerateID(vertex);
		}

		/// <summary>
		/// Both nodes built for one choice carry the same start_script_id, which ties them back to
		/// their script node.
		/// </summary>
		private void FillPropertiesFromScript(InteractionNode newNode, ScriptNode scriptNode)
		{
			newNode.SetProperty(new StringProperty("script_type", scriptNode.Type));
			newNode.SetProperty(new StringProperty("start_script_id", scriptNode.ID));
		}

		private int GenerateEdgeID(InteractionEdge edge)
		{
			return this.edgeIDGen.GenerateID(edge);
		}

		#endregion

	}
}

/*
 * Builds an InteractionMap from the ScriptGraph given to the constructor. Build creates an empty
 * map, gives it an ID from the load helpers' generator, and registers it with their graph store.
 * It then runs ScriptToInteractionMapAlgorithm on the map and the script graph.
 */
using UnityEngine;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;


namespace JalteNia.Assistant.JalteNiaLoading{

	/// <summary>
	///   Construct a metagraph of interaction nodes from the given ScriptGraph.
	/// </summary>
	public class InteractionMapMetaGraphBuilder : IGraphBuilder<InteractionMap, InteractionNode, InteractionEdge>{

		ScriptGraph scriptGraph;

		JalteNiaLoadHelpers loadHelpers;



		public InteractionMapMetaGraphBuilder(ScriptGraph scriptGraph, JalteNiaLoadHelpers loadHelpers){
			this.scriptGraph = scriptGraph;
			this.loadHelpers = loadHelpers;
		}



		public InteractionMap Build() {
			InteractionMap metaInteractionMap = new InteractionMap();
			GraphID graphID = this.loadHelpers.IDGenerator.GenerateID<InteractionNode, InteractionEdge>(metaInteractionMap);
			metaInteractionMap.SetID( graphID );
			this.loadHelpers.GraphStore.AddOwner<InteractionNode, InteractionEdge>(metaInteractionMap);

			ScriptToInteractionMapAlgorithm algo = new ScriptToInteractionMapAlgorithm(
					metaInteractionMap, scriptGraph,
					null, null);
			// Build returns the same map instance that was handed to the algorithm, and each call
			// makes a new map.
			algo.Compute();

			return metaInteractionMap;
		}
	}
}

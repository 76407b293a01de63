/*
 * Pairs an entry node with an exit node of an interaction map; both are freely settable.
 */
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public class InteractionMapSubgraph
	{
		public InteractionNode EntryNode { get; set;}
		public InteractionNode ExitNode { get; set; }
	}
}

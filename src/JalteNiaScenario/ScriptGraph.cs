/*
 * Wraps a QuickGraph bidirectional graph of script nodes, empty when constructed, and reports how
 * many nodes it holds.
 */
using QuickGraph;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {
    public class ScriptGraph : BaseGraphOwner<ScriptNode, IEdge<ScriptNode>> {

        public ScriptGraph() {
            graph = new BidirectionalGraph<ScriptNode, IEdge<ScriptNode>>();
        }

        public int NumNodes { get { return graph.VertexCount; } }
    }

}

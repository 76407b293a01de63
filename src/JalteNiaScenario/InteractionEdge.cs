/*
 * A QuickGraph edge between interaction nodes. Its kind (direct, choice or indirect) is fixed at
 * construction, and its numeric ID stays 0 until SetID is called.
 */
using QuickGraph;

namespace JalteNia.Assistant.JalteNiaScenario
{
    /// <summary>
    /// Edges of the interaction graph representation.
    /// </summary>
    public class InteractionEdge : Edge<InteractionNode>
    {
        public enum Type { Direct, Choice, Indirect };

        public InteractionEdge(Type type, InteractionNode source, InteractionNode target)
            : base(source, target)
        {
            EdgeType = type;
        }

        public Type EdgeType { get; private set; }

        public int ID { get; private set; }

        public void SetID(int id)
        {
            ID = id;
        }
    }
}

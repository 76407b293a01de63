using JalteNia.Assistant.Representation;
using System.Collections.Generic;
using System.Linq;

namespace JalteNia.Assistant.JalteNiaScenario
{
    /// <summary>
    /// Nodes of the interaction graph representation.
    /// </summary>
    public class InteractionNode : BaseGraphNode
    {
        #region enumerations

        /// <summary>
        /// Interaction node types.
        /// </summary>
        public enum Type { Unknown, NonInteraction, Event, InteractionPoint, Feedback, Start, End };

        #endregion


        #region constructors

        /// <summary>
        /// Copy constructor.
        /// </summary>
        /// <param name="other"></param>
        public InteractionNode(InteractionNode other)
        {
            NodeType = other.NodeType;
            AssociateWithUnits(other.InteractionUnits);
            Properties.AddAll(other.Properties);
        }


        public InteractionNode(Type type)
        {
            NodeType = type;
        }

        public InteractionNode(string id, Type type)
            : base(id)
        {
            NodeType = type;
        }

        #endregion


        #region properties

        /// <summary>
        /// The interaction node type.
        /// </summary>
        public Type NodeType { get; private set; }


        /// <summary>
        /// IDs of interaction units that this node is associated with.
        /// </summary>
        public IEnumerable<string> InteractionUnits
        {
            get { return interactionUnits; }
        } IEnumerable<string> interactionUnits = new List<string>();

        #endregion


        #region manipulation

        /// <summary>
        /// Associates this node with a single interaction unit by id.
        /// </summary>
        /// <param name="id"></param>
        public void AssociateWithUnit(string id)
        {
            List<string> ids = new List<string>();
            ids.Add(id);
            AssociateWithUnits(ids);
        }


        /// <summary>
        /// Associates this node with multiple interaction units by their IDs.
        /// </summary>
        /// <param name="ids"></param>
        public void AssociateWithUnits(IEnumerable<string> ids)
        {
            interactionUnits = interactionUnits.Union(ids);
        }


        public void ClearInteractionUnits()
        {
            interactionUnits = new List<string>();
        }


        #endregion


        #region string representation

        public override string ToString()
        {
            return string.Format("{0}: {1}", ID, NodeType);
        }

        #endregion

        public void RecomputeType()
        {
            if (NodeType != Type.Unknown)
            {
                return;   // Only recompute unknown types -- all other types can be trusted
            }

            if (InteractionUnits.Any())
            {
                NodeType = Type.Feedback;
            }
            else
            {
                NodeType = Type.Event;
            }
        }
    }
}

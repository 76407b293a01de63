/*
 * A graph node made of an ID and its own property dictionary, to which every property method
 * forwards. Equality and hashing use only the runtime type and the ID, so properties never affect
 * whether a graph treats two nodes as the same vertex.
 */
namespace JalteNia.Assistant.Representation
{
    /// <summary>
    /// Nodes of one type are equal by ID, so a new node with a vertex's ID finds that vertex.
    /// </summary>
    public class BaseGraphNode : IGraphNode
    {
        private IPropertyDictionary properties = new PropertyDictionary();

        public BaseGraphNode()
        {
        }

        public BaseGraphNode(string id)
        {
            ID = id;
        }

        /// <summary>
        /// The hash depends on ID, so changing it while the node sits in a hashed set or graph
        /// leaves the node filed under its old hash.
        /// </summary>
        public string ID { get; set; }

        public IPropertyDictionary Properties
        {
            get { return properties; }
        }

        public void SetProperty(IProperty property)
        {
            properties.Set(property);
        }

        public T GetProperty<T>(string name) where T : IProperty
        {
            return properties.Get<T>(name);
        }

        public bool TryGetProperty<T>(string name, out T property) where T : IProperty
        {
            return properties.TryGet(name, out property);
        }

        public bool HasProperty(string name)
        {
            return properties.Contains(name);
        }

        public override bool Equals(object obj)
        {
            // Types must match exactly, so a subclass node never equals a base node with the same
            // ID; two nodes whose IDs are both null are equal.
            return obj != null && obj.GetType() == GetType() && ((BaseGraphNode)obj).ID == ID;
        }

        public override int GetHashCode()
        {
            // A null ID hashes to 0, which agrees with null-ID nodes being equal.
            return ID == null ? 0 : ID.GetHashCode();
        }
    }
}

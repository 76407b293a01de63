/*
 * The contract every vertex in the graph store must meet, as IGraphStore's TVertex constraint
 * requires: a settable ID, plus typed get, try-get and set of named properties backed by a
 * property dictionary.
 */
namespace JalteNia.Assistant.Representation
{
    public interface IGraphNode
    {
        string ID { get; set; }

        IPropertyDictionary Properties { get; }

        void SetProperty(IProperty property);

        T GetProperty<T>(string name) where T : IProperty;

        bool TryGetProperty<T>(string name, out T property) where T : IProperty;

        bool HasProperty(string name);
    }
}

/*
 * Bundles a graph store, a graph ID generator and a script node definition collection into one
 * object, set once by the constructor and read-only to other classes because the setters are
 * private.
 */
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
    public class JalteNiaLoadHelpers
    {
        public IGraphStore GraphStore { get; private set; }
        public IGraphIDGenerator IDGenerator { get; private set; }
        public ScriptNodeDefCollection ScriptNodeDefs { get; private set; }

        public JalteNiaLoadHelpers(
            IGraphStore graphStore,
            IGraphIDGenerator idGenerator,
            ScriptNodeDefCollection scriptNodeDefs)
        {
            GraphStore = graphStore;
            IDGenerator = idGenerator;
            ScriptNodeDefs = scriptNodeDefs;
        }
    }
}

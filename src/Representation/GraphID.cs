using System;

namespace JalteNia.Assistant.Representation
{
    /// <summary>
    /// Key of a graph in the graph store. An ID that was never set is None, which equals no
    /// generated ID, so it finds no graph.
    /// </summary>
    public struct GraphID : IEquatable<GraphID>
    {
        private readonly int id;
        private readonly bool isSet;

        public GraphID(int id)
        {
            this.id = id;
            this.isSet = true;
        }

        public static GraphID None => default(GraphID);

        public bool Equals(GraphID other)
        {
            return id == other.id && isSet == other.isSet;
        }

        public override bool Equals(object obj)
        {
            return obj is GraphID && Equals((GraphID)obj);
        }

        public override int GetHashCode()
        {
            return isSet ? id : int.MinValue;
        }

        public override string ToString()
        {
            return isSet ? id.ToString() : "None";
        }
    }
}

/*
 * Describes one object in a saved layout, exposing typed accessors over string-keyed entries in
 * the node's inherited property dictionary. Each getter fetches the entry of the matching property
 * type by key, and each setter stores a new property under that key, so the values travel with the
 * dictionary. Position and Size are the exception: they are plain auto-properties held outside the
 * dictionary.
 */
using JalteNia.Assistant.Representation;
using static JalteNia.Assistant.JalteNiaTypes.ObjectControl;
using UnityEngine;

namespace JalteNia.Assistant.JalteNiaScenario
{
    public class LayoutNode : BaseGraphNode
    {
        public LayoutNode() : base()
        {
        }

        public LayoutNode(string id) : base(id)
        {
        }

        public string Color
        {
            get
            {
                // The key strings here and below, with their exact casing such as fontSize and
                // textcolor, are the keys that any code reading Properties directly must use.
                return Properties.Get<StringProperty>("color").Val;
            }
            set
            {
                Properties.Set(new StringProperty("color", value));
            }
        }

        public int FontSize
        {
            get
            {
                return Properties.Get<IntProperty>("fontSize").IntValue;
            }
            set
            {
                Properties.Set(new IntProperty("fontSize", value));
            }
        }

        public string Image
        {
            get
            {
                return Properties.Get<StringProperty>("image").Val;
            }
            set
            {
                Properties.Set(new StringProperty("image", value));
            }
        }

        public bool Locked
        {
            get
            {
                return Properties.Get<BoolProperty>("locked").BoolValue;
            }
            set
            {
                Properties.Set(new BoolProperty("locked", value));
            }
        }

        public string Name
        {
            get
            {
                return Properties.Get<StringProperty>("name").Val;
            }
            set
            {
                Properties.Set(new StringProperty("name", value));
            }
        }

        public ObjectType ObjectType
        {
            get
            {
                // The enum is stored as its integer value and cast back on read, so reordering
                // ObjectType's members would change what stored numbers mean.
                return (ObjectType)Properties.Get<IntProperty>("objectType").IntValue;
            }
            set
            {
                Properties.Set(new IntProperty("objectType", (int)value));
            }
        }

        public string ParentName
        {
            get
            {
                return Properties.Get<StringProperty>("parentName").Val;
            }
            set
            {
                Properties.Set(new StringProperty("parentName", value));
            }
        }

        /// <summary>
        /// Not stored in Properties, so code that only copies or enumerates the property dictionary
        /// leaves the position behind. LayoutGraph.Edge.Offset reads it directly.
        /// </summary>
        public Vector3 Position { get; set; }

        public double Rotation
        {
            get
            {
                return Properties.Get<DoubleProperty>("rotation").DoubleValue;
            }
            set
            {
                Properties.Set(new DoubleProperty("rotation", value));
            }
        }

        /// <summary>
        /// Like Position, the size lives outside the property dictionary.
        /// </summary>
        public Vector2 Size { get; set; }

        public string Text
        {
            get
            {
                return Properties.Get<StringProperty>("text").Val;
            }
            set
            {
                Properties.Set(new StringProperty("text", value));
            }
        }

        public string TextColor
        {
            get
            {
                return Properties.Get<StringProperty>("textcolor").Val;
            }
            set
            {
                Properties.Set(new StringProperty("textcolor", value));
            }
        }

        public double Value
        {
            get
            {
                return Properties.Get<DoubleProperty>("value").DoubleValue;
            }
            set
            {
                Properties.Set(new DoubleProperty("value", value));
            }
        }

        public bool Visible
        {
            get
            {
                return Properties.Get<BoolProperty>("visible").BoolValue;
            }
            set
            {
                Properties.Set(new BoolProperty("visible", value));
            }
        }

    }

}

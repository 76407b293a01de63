/*
 * Copies each field of serialized layout node data onto a node and returns that same node, so the
 * call can be chained after construction.
 */
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class LayoutNodeJsonLoadingExtensions
	{
		public static LayoutNode FromSerializationData(this LayoutNode node, LayoutNodeSerializationData nodeData, JalteNiaLoadHelpers loadHelpers)
		{
			node.Color = nodeData.Color;
			node.FontSize = nodeData.FontSize;
			// The serialized ID is converted with ToString, so the node ID is always text whatever
			// its source type.
			node.ID = nodeData.ID.ToString();
			node.Image = nodeData.Image;
			node.Locked = nodeData.Locked;
			node.Name = nodeData.Name;
			node.ObjectType = nodeData.ObjectType;
			node.ParentName = nodeData.ParentName;
			node.Position = nodeData.Position;
			node.Rotation = nodeData.Rotation;
			node.Size = nodeData.Size;
			node.Text = nodeData.Text;
			node.TextColor = nodeData.TextColor;
			node.Value = nodeData.Value;
			node.Visible = nodeData.Visible;

			return node;
		}
	}
}

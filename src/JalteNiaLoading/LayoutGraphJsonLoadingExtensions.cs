/*
 * Fills a layout graph from serialized data. Header fields are copied, then each layout object
 * becomes a node, and the same graph is returned for chaining.
 */
using JalteNia.Assistant.JalteNiaScenario;

namespace JalteNia.Assistant.JalteNiaLoading
{
	public static class LayoutGraphJsonLoadingExtensions
	{
		public static LayoutGraph FromSerializationData(this LayoutGraph graph, LayoutSerializationData layoutData, JalteNiaLoadHelpers loadHelpers)
		{
			graph.UID = layoutData.ID;
			graph.Name = layoutData.Name;
			graph.Title = layoutData.Title;
			graph.Position = layoutData.Position;
			graph.Background = layoutData.Background;

			return graph.AddSerializedNodes(layoutData, loadHelpers);
		}

		public static LayoutGraph AddSerializedNodes(this LayoutGraph graph, LayoutSerializationData layoutData, JalteNiaLoadHelpers loadHelpers)
		{
			// Empty LayoutObjects leaves a graph with only its header fields set.
			foreach (var objectData in layoutData.LayoutObjects)
			{
				var node = new LayoutNode().FromSerializationData(objectData, loadHelpers);
				graph.AddNode(node, false);
			}

			// Edges are updated once, after every node is in the graph.
			graph.UpdateAllEdges();

			return graph;
		}
	}
}

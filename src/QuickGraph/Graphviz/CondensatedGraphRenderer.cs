/*
 * Labels the vertices and edges of a condensed graph for Graphviz output, where each vertex is
 * itself a graph and each edge bundles edges of the original graph. Initialize subscribes two
 * handlers to the Graphviz formatting events; each builds multi-line text in a StringWriter and
 * stores it, escaped, as the label.
 */
namespace QuickGraph.Graphviz
{
	using System;
	using System.IO;
	using QuickGraph.Algorithms.Condensation;

    public class CondensatedGraphRenderer<TVertex,TEdge,TGraph> : GraphRendererBase<TGraph,CondensedEdge<TVertex,TEdge,TGraph>>
        where TEdge : IEdge<TVertex>
        where TGraph : IMutableVertexAndEdgeListGraph<TVertex,TEdge>, new()
	{
        public CondensatedGraphRenderer(IVertexAndEdgeListGraph<TGraph, CondensedEdge<TVertex, TEdge, TGraph>> visitedGraph)
			:base(visitedGraph)
		{}

		protected override void Initialize()
		{
			base.Initialize();
			Graphviz.FormatVertex+=new FormatVertexEventHandler<TGraph>(Graphviz_FormatVertex);
            Graphviz.FormatEdge += new FormatEdgeAction<TGraph, CondensedEdge<TVertex, TEdge, TGraph>>(Graphviz_FormatEdge);
		}


		private void Graphviz_FormatVertex(object sender, FormatVertexEventArgs<TGraph> e)
		{
            // add the list of vertices
            // and the list of edges
            StringWriter writer = new StringWriter();
            // The first line is vertex count, hyphen, edge count, so a part with 3 vertices and 2
            // edges starts with 3-2; its members follow, each indented by two spaces.
            writer.WriteLine("{0}-{1}",e.Vertex.VertexCount, e.Vertex.EdgeCount);
            foreach (TVertex v in e.Vertex.Vertices)
                writer.WriteLine("  {0}", v);
            foreach (TEdge edge in e.Vertex.Edges)
                writer.WriteLine("  {0}", edge);
            e.VertexFormatter.Label = Graphviz.Escape(writer.ToString());
		}

        private void Graphviz_FormatEdge(object sender, FormatEdgeEventArgs<TGraph, CondensedEdge<TVertex, TEdge, TGraph>> e)
		{
            StringWriter writer = new StringWriter();
            writer.WriteLine("{0}", e.Edge.Edges.Count);
            foreach (TEdge edge in e.Edge.Edges)
                writer.WriteLine("  {0}", edge);
			e.EdgeFormatter.Label.Value = Graphviz.Escape(writer.ToString());
		}
	}
}

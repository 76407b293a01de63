/*
 * Checks three QuickGraph behaviours: a DataSet turned into a graph, the labels of a rendered
 * condensed graph, and the DOT name of an arrow. The aliases take the arrow enums from the
 * assembly referenced as package.
 */
extern alias package;

using System.Data;
using System.Linq;
using QuickGraph;
using QuickGraph.Algorithms;
using QuickGraph.Data;
using QuickGraph.Graphviz;
using QuickGraph.Graphviz.Dot;
using Xunit;
using Clipping = package::QuickGraph.Graphviz.Dot.GraphvizArrowClipping;
using Filling = package::QuickGraph.Graphviz.Dot.GraphvizArrowFilling;
using Shape = package::QuickGraph.Graphviz.Dot.GraphvizArrowShape;

namespace JalteNia.Assistant.Tests
{
    public class QuickGraphTests
    {
        [Fact]
        public void DataSetGivesATableVertexPerTableAndAnEdgePerRelation()
        {
            var dataSet = new DataSet();
            var harbours = dataSet.Tables.Add("harbours");
            var boats = dataSet.Tables.Add("boats");
            var crews = dataSet.Tables.Add("crews");
            harbours.Columns.Add("id", typeof(int));
            boats.Columns.Add("id", typeof(int));
            boats.Columns.Add("harbour", typeof(int));
            crews.Columns.Add("boat", typeof(int));
            // Each relation becomes an edge from the parent column's table to the child's, giving
            // harbours->boats and boats->crews. Crews has no key column but is still a vertex.
            dataSet.Relations.Add("moored", harbours.Columns["id"], boats.Columns["harbour"]);
            dataSet.Relations.Add("sails", boats.Columns["id"], crews.Columns["boat"]);

            var graph = dataSet.ToGraph();

            Assert.Equal(3, graph.VertexCount);
            Assert.Equal(new[] { "harbours->boats", "boats->crews" },
                graph.Edges.Select(edge => edge.Source.TableName + "->" + edge.Target.TableName));
        }

        [Fact]
        public void CondensedGraphLabelsStartWithVertexAndEdgeCounts()
        {
            var graph = new AdjacencyGraph<int, Edge<int>>();
            graph.AddVerticesAndEdgeRange(new[] { new Edge<int>(1, 2), new Edge<int>(2, 1), new Edge<int>(2, 3), new Edge<int>(3, 3) });
            // Vertices 1 and 2 form one strongly connected component with two edges between them.
            // Vertex 3, with its self-loop, forms another with one vertex and one edge.
            var condensed = graph.CondensateStronglyConnected<int, Edge<int>, AdjacencyGraph<int, Edge<int>>>();

            var renderer = new CondensatedGraphRenderer<int, Edge<int>, AdjacencyGraph<int, Edge<int>>>(condensed);
            string dot = renderer.Graphviz.Generate();

            // Each condensed vertex label starts with its vertex count, a hyphen, then its edge
            // count: "2-2" for {1,2} and "1-1" for {3}.
            Assert.Contains("label=\"2-2", dot);
            Assert.Contains("label=\"1-1", dot);
        }

        [Fact]
        public void ArrowNamesFillThenClippingThenShape()
        {
            // The name is built as open fill "o", then left clipping "l", then the shape "normal".
            Assert.Equal("olnormal", new GraphvizArrow(Shape.Normal, Clipping.Left, Filling.Open).ToDot());
        }
    }
}

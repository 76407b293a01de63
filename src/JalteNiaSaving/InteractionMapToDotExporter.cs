/*
 * Renders an InteractionMap as Graphviz dot by hooking the base exporter's vertex and edge
 * formatting events. Each node becomes a rectangle whose HTML-like label puts the existing label
 * above a smaller line of unit IDs and start-script details. Edge style follows the edge's type.
 */
using QuickGraph.Graphviz;
using QuickGraph.Graphviz.Dot;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Linq;
using System.Text;

namespace JalteNia.Assistant.JalteNiaSaving
{
    public class InteractionMapToDotExporter : GraphToDotExporter<InteractionMap, InteractionNode, InteractionEdge>
    {
        public InteractionMapToDotExporter(string filePath, string fileNamePrefix, InteractionMap visitedGraph)
            : base(filePath, fileNamePrefix, visitedGraph)
        {

        }

        public InteractionMapToDotExporter(string filePath, string fileNamePrefix, QuickGraph.Algorithms.Services.IAlgorithmComponent host, InteractionMap visitedGraph)
            : base(filePath, fileNamePrefix, host, visitedGraph)
        {

        }


        /// <summary>
        /// Wraps the label in angle brackets so the base WriteGraph regex strips its quotes, and
        /// Graphviz then reads it as an HTML-like label with a line break and 9-point text.
        /// </summary>
        protected override void FormatVertex(object sender, FormatVertexEventArgs<InteractionNode> args)
        {
            base.FormatVertex(sender, args);
            args.VertexFormatter.Shape = GraphvizVertexShape.Rectangle;
            args.VertexFormatter.Label = string.Format("<{0} <BR/> <FONT POINT-SIZE=\"9\"> {1} </FONT> >", args.VertexFormatter.Label, FormatExtraInfo(args.Vertex));
        }

        /// <summary>
        /// Example: units u1 and u2, start_script_id s3 and script_type event give "Units:
        /// u1,u2&lt;BR/&gt; Script: s3 - event". With no units the result starts with the line
        /// break, and with neither it is empty.
        /// </summary>
        protected string FormatExtraInfo(InteractionNode node)
        {
            StringBuilder builder = new StringBuilder();
            if (node.InteractionUnits.Count() > 0)
            {
                builder.Append(string.Format("Units: {0}", string.Join(",", node.InteractionUnits.ToArray())));
            }

            // Add extra reference
            StringProperty startScriptRef;
            if (node.TryGetProperty<StringProperty>("start_script_id", out startScriptRef))
            {
                builder.Append(string.Format("<BR/> Script: {0} - {1}", startScriptRef.Val, node.GetProperty<StringProperty>("script_type").Val));
            }

            return builder.ToString();
        }


        protected override void FormatEdge(object sender, FormatEdgeEventArgs<InteractionNode, InteractionEdge> args)
        {
            base.FormatEdge(sender, args);

            // Indirect edges are dotted and Direct ones dashed; any other edge type keeps
            // Graphviz's default style.
            if (args.Edge.EdgeType == InteractionEdge.Type.Indirect)
            {
                args.EdgeFormatter.Style = GraphvizEdgeStyle.Dotted;
            }
            else if (args.Edge.EdgeType == InteractionEdge.Type.Direct)
            {
                args.EdgeFormatter.Style = GraphvizEdgeStyle.Dashed;
            }
        }
    }
}

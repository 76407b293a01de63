/*
 * Renders a ScriptGraph as Graphviz dot, drawing each script node as a rectangle whose HTML-like
 * label lists the node's non-empty properties under its existing label. Properties for identity,
 * position or linking are left out. Values are entity-escaped so they cannot break the HTML-like
 * markup that the base class writes unquoted.
 */
using QuickGraph;
using QuickGraph.Graphviz;
using QuickGraph.Graphviz.Dot;
using JalteNia.Assistant.Representation;
using JalteNia.Assistant.JalteNiaScenario;
using System.Collections.Generic;
using System.Text;

namespace JalteNia.Assistant.JalteNiaSaving
{
    public class ScriptGraphToDotExporter : GraphToDotExporter<ScriptGraph, ScriptNode, IEdge<ScriptNode>>
    {
        public ScriptGraphToDotExporter(string filePath, string fileNamePrefix, ScriptGraph visitedGraph)
            : base(filePath, fileNamePrefix, visitedGraph)
        {

        }

        public ScriptGraphToDotExporter(string filePath, string fileNamePrefix, QuickGraph.Algorithms.Services.IAlgorithmComponent host, ScriptGraph visitedGraph)
            : base(filePath, fileNamePrefix, host, visitedGraph)
        {

        }


        static Dictionary<string, int> TypeColors;


        protected override void FormatVertex(object sender, FormatVertexEventArgs<ScriptNode> args)
        {
            base.FormatVertex(sender, args);
            args.VertexFormatter.Shape = GraphvizVertexShape.Rectangle;

            args.VertexFormatter.Label = string.Format("<{0} <BR/> <FONT POINT-SIZE=\"9\"> {1} </FONT> >", args.VertexFormatter.Label, FormatProperties(args.Vertex.Properties));
        }

        /// <summary>
        /// Each kept property becomes "id: value &lt;BR/&gt;". A property with a null or empty
        /// value is skipped before its ID is checked.
        /// </summary>
        private string FormatProperties(IPropertyDictionary properties)
        {
            StringBuilder builder = new StringBuilder();
            foreach (IProperty item in properties.All())
            {
                if (string.IsNullOrEmpty(item.Val)) { continue; }

                // The continue in each case moves the foreach on to the next property, so these
                // IDs never reach the output; other IDs drop out of the switch to the append
                // below.
                switch (item.ID)
                {
                    case "ID":
                        {
                            continue;
                        }
                    case "type":
                        {
                            continue;
                        }

                    case "tru":
                        {
                            continue;
                        }
                    case "index":
                        {
                            continue;
                        }
                    case "posX":
                        {
                            continue;
                        }
                    case "posY":
                        {
                            continue;
                        }
                    case "next":
                        {
                            continue;
                        }
                }

                // The ampersand is replaced first so the entities added next are not escaped
                // again; for example a<b & "c" becomes a&lt;b &amp; &quot;c&quot;.
                string propStr = item.Val.Replace("&", "&amp;").Replace("\"", "&quot;").Replace("<", "&lt;").Replace(">", "&gt;");
                builder.Append(string.Format("{0}: {1} <BR/>", item.ID, propStr));
            }
            return builder.ToString();
        }
    }
}

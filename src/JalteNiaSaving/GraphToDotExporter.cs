using QuickGraph;
using QuickGraph.Graphviz;
using QuickGraph.Graphviz.Dot;
using JalteNia.Assistant.Representation;
using System;
using System.IO;
using System.Text.RegularExpressions;
using QuickGraph.Algorithms;
using QuickGraph.Algorithms.Services;

namespace JalteNia.Assistant.JalteNiaSaving
{
    /// <summary>
    /// Exports graphs to dot format, which then may be used to compute a graphic representation
    /// of the graph (see QuickGraph dot documentation and online tutorial for more information).
    /// </summary>
    public class GraphToDotExporter<TGraphOwner, TVertex, TEdge> : AlgorithmBase<TGraphOwner> 
        where TGraphOwner : Representation.IGraphOwner<TVertex, TEdge>
        where TEdge : IEdge<TVertex>
    {
        public GraphToDotExporter(string filePath, string fileNamePrefix, TGraphOwner visitedGraph) : base(visitedGraph)
        {
            FilePath = filePath;
            FileNamePrefix = fileNamePrefix;
        }

        public GraphToDotExporter(string filePath, string fileNamePrefix, IAlgorithmComponent host, TGraphOwner visitedGraph) : base(host, visitedGraph)
        {
            FilePath = filePath;
            FileNamePrefix = fileNamePrefix;
        }


        /// <summary>
        /// Files path.
        /// </summary>
        public string FilePath { get; private set; }


        /// <summary>
        /// File's name prefix.
        /// </summary>
        public string FileNamePrefix { get; private set; }


        protected override void InternalCompute()
        {
            // create graph algorithm
            GraphvizAlgorithm<TVertex, TEdge> visAlg = new GraphvizAlgorithm<TVertex, TEdge>(VisitedGraph.Graph);

            // configure algorithm
            ModifyVisAlg(visAlg);

            // run algorithm
            string graphStr = visAlg.Generate();

            // save graph to a file
            WriteGraph(graphStr);
        }

        void WriteGraph(string graphString)
        {
            string fileName = String.Format("{0}-{1}-{2}.dot",
                FileNamePrefix,
                typeof(TGraphOwner).Name,
                VisitedGraph.ID);

            // QuickGraph quotes every label; an HTML-like label (<...>) must stand unquoted.
            graphString = Regex.Replace(graphString, "label=\"(<.*?>)\"(?=[,\\]])", "label=$1", RegexOptions.Singleline);

            StreamWriter writer = File.CreateText(Path.Combine(FilePath, fileName));
            writer.WriteLine(graphString);
            writer.Close();
        }

        /// <summary>
        /// Used to modify the configuration of the graphviz algorithm.
        /// </summary>
        protected virtual void ModifyVisAlg(GraphvizAlgorithm<TVertex, TEdge> visAlg)
        {
            visAlg.FormatVertex += FormatVertex;
            visAlg.FormatEdge += FormatEdge;
        }


        /// <summary>
        /// Can be used to modify the graphical style of each graph node.
        /// </summary>
        protected virtual void FormatVertex(object sender, FormatVertexEventArgs<TVertex> args)
        {

        }


        /// <summary>
        /// Can be used to modify the graphical style of each graph edge
        /// </summary>
        protected virtual void FormatEdge(object sender, FormatEdgeEventArgs<TVertex, TEdge> args)
        {

        }
    }
}

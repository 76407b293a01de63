/*
 * Holds scenes as vertices of a QuickGraph bidirectional graph. The root scene can be assigned
 * only once and becomes a vertex when it is assigned.
 */
using QuickGraph;
using System;
using System.Collections.Generic;
using JalteNia.Assistant.Representation;

namespace JalteNia.Assistant.JalteNiaScenario {

    public class SceneGraph : BaseGraphOwner<Scene, IEdge<Scene>> {

        public SceneGraph() {
            graph = new BidirectionalGraph<Scene, IEdge<Scene>>();
            root = null;
        }

        public Scene Root {
            get { return this.root; }
            set {
                // A second assignment throws even if it passes the same scene, so the root can
                // never be replaced.
                if (null != this.root) {
                    throw new InvalidOperationException(string.Format("Cannot set the root scene - it is already set: {0}", this.root));
                }
                this.root = value;
                this.graph.AddVertex(this.root);
            }
        }

        /// <summary>
        /// Counts every vertex, the root included, so it is 1 after only the root is set.
        /// </summary>
        public int NumScenes { get { return graph.VertexCount; } }

        public IEnumerable<Scene> GetScenes() {
            return graph.Vertices;
        }

        private Scene root;
    }
}

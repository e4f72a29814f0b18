// Stand-in for MSAGL's drawing model (assembly Microsoft.Msagl.Drawing): a graph as a list of
// edges between node IDs, with only the members that RFClassGraph calls.

using System.Collections.Generic;

namespace Microsoft.Msagl.Drawing
{
    public class Graph
    {
        public GraphAttr Attr { get; } = new GraphAttr();

        public IEnumerable<Edge> Edges
        {
            get { return edges; }
        }

        public void AddEdge(string source, string target)
        {
            edges.Add(new Edge(source, target));
        }

        #region private

        private List<Edge> edges = new List<Edge>();

        #endregion
    }

    public class GraphAttr
    {
        public LayerDirection LayerDirection { get; set; }
    }

    public enum LayerDirection
    {
        LR
    }

    public class Edge
    {
        public Edge(string source, string target)
        {
            Source = source;
            Target = target;
        }

        public string Source { get; }
        public string Target { get; }
    }
}

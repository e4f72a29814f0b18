// Stand-in for MSAGL's WPF viewer (assembly Microsoft.Msagl.WpfGraphControl). It lays nothing out
// and draws no picture: each time a graph is set it shows that graph's edges as lines of text,
// "Caller -> Callee", in the bound panel.

using System.Linq;
using System.Windows.Controls;
using Microsoft.Msagl.Drawing;

namespace Microsoft.Msagl.WpfGraphControl
{
    public class GraphViewer
    {
        public void BindToPanel(Panel panel_)
        {
            panel = panel_;
        }

        public Graph Graph
        {
            get { return graph; }
            set
            {
                graph = value;
                panel.Children.Clear();
                panel.Children.Add(new TextBlock { Text = string.Join("\n", graph.Edges.Select(edge => edge.Source + " -> " + edge.Target)) });
            }
        }

        #region private

        private Panel panel;
        private Graph graph;

        #endregion
    }
}

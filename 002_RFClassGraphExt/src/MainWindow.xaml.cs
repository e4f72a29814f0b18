/*
 * Shows a layered graph, laid out left to right, in an MSAGL WPF viewer that fills the window's
 * dock panel. The viewer and the first graph are created only when the window has loaded, so
 * AddEdge, FindEdge and Clear rely on the Loaded handler having already run.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.WpfGraphControl;

namespace RFClassGraphExt
{
    public partial class MainWindow : Window
    {
        public MainWindow()
        {
            InitializeComponent();

            Content = Panel;

            Loaded += new RoutedEventHandler(OnLoaded);
        }

        public void AddEdge(string source, string target)
        {
            graph.AddEdge(source, target);
            // The graph is assigned to the viewer again after each edge so that it lays out and
            // redraws the graph.
            graphViewer.Graph = graph;
        }

        public bool FindEdge(string source, string target)
        {
            // A linear scan over every edge, so each check costs more as the graph grows.
            foreach (Edge edge in graph.Edges)
            {
                if (edge.Source == source && edge.Target == target)
                {
                    return true;
                }
            }
            return false;
        }

        public void Clear()
        {
            ResetGraph();
        }

        #region private

        private DockPanel Panel = new DockPanel();
        private GraphViewer graphViewer;
        private Graph graph;

        private void OnLoaded(Object sender, RoutedEventArgs e)
        {
            try
            {
                graphViewer = new GraphViewer();
                graphViewer.BindToPanel(Panel);
                ResetGraph();
            }
            catch (Exception e_)
            {
                // A failure to build the viewer is shown in a message box, leaving the window
                // without a graph.
                MessageBox.Show(e_.ToString());
            }
        }

        private void ResetGraph()
        {
            // A new graph replaces the old one instead of removing its edges.
            graph = new Graph();
            graph.Attr.LayerDirection = LayerDirection.LR;
            graphViewer.Graph = graph;
        }
        
        #endregion
    }
}

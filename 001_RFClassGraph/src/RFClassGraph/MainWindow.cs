/*
 * Draws a left-to-right graph of which classes call which, built from a flow-data file given as
 * the only command-line argument. When the window loads, it binds a viewer to the docked panel,
 * fills the graph, then hands it to the viewer. Filling the graph maps function IDs to classes
 * from the file's summary, then walks each thread's call tree recursively. Exceptions are shown in
 * a message box.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Msagl.Drawing;
using Microsoft.Msagl.WpfGraphControl;
using RuntimeFlowExt;

namespace RFClassGraph
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        private DockPanel Panel = new DockPanel();
        private Graph graph;
        private Dictionary<uint, FunctionInfo> functions;

        public MainWindow()
        {
            this.InitializeComponent();
            this.Content = Panel;
            this.Loaded += new RoutedEventHandler(this.MainWindow_Loaded);
        }

        private void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                var viewer = new GraphViewer();
                viewer.BindToPanel(Panel);

                // create a graph object
                graph = new Graph();

                // load data from file specified at command line
                if (Environment.GetCommandLineArgs().Length == 2)
                {
                    LoadFlowData(Environment.GetCommandLineArgs()[1]);
                }

                graph.Attr.LayerDirection = LayerDirection.LR;

                // bind the graph to the viewer 
                viewer.Graph = graph;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
            }
        }

        private void LoadFlowData(string path)
        {
            // load flow data
            FlowData flowData = RF.Utils.Load(path);

            // make function lookup structure
            functions = new Dictionary<uint, FunctionInfo>();
            // Without a summary the lookup stays empty, so the first FindClassName call throws
            // KeyNotFoundException, which the Loaded handler shows in a message box.
            if (flowData.summary != null && flowData.summary.functions != null)
            {
                foreach (RuntimeFlowExt.KeyValuePair<uint, FunctionInfo> kv in flowData.summary.functions)
                {
                    functions[kv.Key] = kv.Value;
                }
            }

            // create graph data
            foreach (ThreadNode thread in flowData.flow)
            {
                // Top-level nodes of a thread are never linked to each other; edges come only from
                // parent-child pairs inside the recursion.
                foreach (FlowNode node in thread.children)
                {
                    LoadFlowData(node);
                }
            }
        }

        private void LoadFlowData(FlowNode node)
        {
            string caller = FindClassName(node);

            foreach (FlowNode child in node.children)
            {
                string callee = FindClassName(child);

                // Example: A.f calling A.g adds nothing, A.f calling B.g adds the edge A to B, and
                // a later repeat of that call is skipped by FindEdge.
                if (!String.IsNullOrEmpty(caller) && !String.IsNullOrEmpty(callee) && caller != callee && !FindEdge(caller, callee))
                {
                    graph.AddEdge(caller, callee);
                }

                LoadFlowData(child);
            }
        }

        /// <summary>
        /// Linear scan over all existing edges, so each insertion check costs time proportional to
        /// the current edge count.
        /// </summary>
        private bool FindEdge(string caller, string callee)
        {
            foreach (Microsoft.Msagl.Drawing.Edge edge in graph.Edges)
            {
                if (edge.Source == caller && edge.Target == callee)
                    return true;
            }

            return false;
        }

        private string FindClassName(FlowNode node)
        {
            return functions[node.functionID].className;
        }
    }
}

/*
 * Builds a graph of calls between classes from profiler events. Each thread keeps its own stack of
 * entered function IDs. On every enter, the function on top of that thread's stack is the caller,
 * and the pair of class names becomes an edge in the window. Init must run before any event
 * arrives, since it creates the thread map, window and resolver and subscribes the handlers. A
 * functions reset drops every stack and the drawn graph, while a clear empties only the graph.
 */
using System.Collections.Generic;
using RuntimeFlowExt;

namespace RFClassGraphExt
{
    internal class Extension : IExtension
    {
        public Extension()
        {
        }

        public void Init(IEngine engine_)
        {
            // Created before the window so the assembly resolve handler is already registered when
            // the window's graph library is loaded.
            resolver = new SatelliteAssembliesResolver();
            window = new MainWindow();
            window.Show();

            threads = new Dictionary<uint, Thread>();
            engine = engine_;
            engine_.FunctionEnter += OnFunctionEnter;
            engine_.FunctionLeave += OnFunctionLeave;
            engine_.FunctionsReset += OnFunctionsReset;
            engine_.Clear += OnClear;
        }

        public void Close()
        {
            engine.FunctionEnter -= OnFunctionEnter;
            engine.FunctionLeave -= OnFunctionLeave;
            engine.FunctionsReset -= OnFunctionsReset;
            engine.Clear -= OnClear;
            window.Close();
            resolver.Close();
        }

        #region private

        private SatelliteAssembliesResolver resolver;
        private MainWindow window;
        private IEngine engine;
        private Dictionary<uint, Thread> threads;

        /// <summary>
        /// Example: thread 7 enters A of class X with an empty stack, so no edge is added and A is
        /// pushed. It then enters B of class Y, which adds the edge X to Y before B is pushed.
        /// </summary>
        private void OnFunctionEnter(uint threadID, uint functionID, uint paramsID)
        {
            if (!threads.ContainsKey(threadID))
            {
                threads.Add(threadID, new Thread());
            }
            Thread thread = threads[threadID];

            uint? currentFunctionID = thread.GetCurrentFunction();
            if (currentFunctionID != null)
            {
                AddEdge(currentFunctionID.Value, functionID);
            }

            thread.Enter(functionID);
        }

        private void OnFunctionLeave(uint threadID, uint functionID, uint returnValueID)
        {
            // A thread whose calls all began before a functions reset has no stack any more.
            Thread thread;
            if (threads.TryGetValue(threadID, out thread))
            {
                thread.Leave(functionID);
            }
        }

        private void OnFunctionsReset()
        {
            // Later leaves for calls entered before the reset then find no stack, or an empty one.
            threads.Clear();
            window.Clear();
        }

        private void OnClear()
        {
            window.Clear();
        }

        private void AddEdge(uint sourceFunctionID, uint targetFunctionID)
        {
            string source = FindClassName(sourceFunctionID);
            string target = FindClassName(targetFunctionID);
            // Calls inside one class and functions without a class name add nothing. FindEdge
            // keeps each class pair from being drawn twice.
            if (!string.IsNullOrEmpty(source) && !string.IsNullOrEmpty(target) && source != target && !window.FindEdge(source, target))
            {
                window.AddEdge(source, target);
            }
        }

        private string FindClassName(uint functionID)
        {
            return engine.GetFunctionInfo(functionID).className;
        }

        #endregion
    }
}

// Stand-in for the tracing host that loads RFClassGraphExt. It does the host's part and no more:
// loads the plug-in, hands each extension an engine that replays saved flow files as the host's
// events, and closes the extensions when the application exits.
//
//     ExtensionHost.exe <plug-in dll> <flow file or the word clear>...

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Threading;
using RuntimeFlowExt;

namespace ExtensionHost
{
    class Program : IEngine
    {
        public event Action<uint, uint, uint> FunctionEnter;
        public event Action<uint, uint, uint> FunctionLeave;
        public event Action FunctionsReset;
        public event Action Clear;

        public FunctionInfo GetFunctionInfo(uint functionID)
        {
            return functions[functionID];
        }

        [STAThread]
        static void Main(string[] args)
        {
            Application application = new Application();
            Program engine = new Program();

            // The project's Extension is internal, so every type that implements IExtension is
            // created through reflection.
            List<IExtension> extensions = Assembly.LoadFrom(args[0]).GetTypes()
                .Where(type => !type.IsAbstract && typeof(IExtension).IsAssignableFrom(type))
                .Select(type => (IExtension)Activator.CreateInstance(type))
                .ToList();
            foreach (IExtension extension in extensions)
            {
                extension.Init(engine);
            }

            // Queued at ApplicationIdle so that the replay starts once the plug-in's window has
            // loaded, on the UI thread.
            application.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, new Action(() => engine.Replay(args.Skip(1))));
            application.Exit += (sender, e) => extensions.ForEach(extension => extension.Close());
            application.Run();
        }

        #region private

        private Dictionary<uint, FunctionInfo> functions = new Dictionary<uint, FunctionInfo>();

        private void Replay(IEnumerable<string> paths)
        {
            foreach (string path in paths)
            {
                if (path == "clear")
                {
                    Clear?.Invoke();
                    continue;
                }

                FlowData flowData = RF.Utils.Load(path);
                functions = new Dictionary<uint, FunctionInfo>();
                foreach (RuntimeFlowExt.KeyValuePair<uint, FunctionInfo> kv in flowData.summary.functions)
                {
                    functions[kv.Key] = kv.Value;
                }
                FunctionsReset?.Invoke();

                // Thread IDs are counted from 1 in the order the threads stand in the file.
                uint threadID = 0;
                foreach (ThreadNode thread in flowData.flow)
                {
                    threadID++;
                    foreach (FlowNode node in thread.children)
                    {
                        Replay(threadID, node);
                    }
                }
            }
        }

        private void Replay(uint threadID, FlowNode node)
        {
            FunctionEnter?.Invoke(threadID, node.functionID, 0);
            foreach (FlowNode child in node.children)
            {
                Replay(threadID, child);
            }
            FunctionLeave?.Invoke(threadID, node.functionID, 0);
        }

        #endregion
    }
}

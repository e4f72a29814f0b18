// Stand-in for the tracing host's extension API: only the members that RFClassGraph calls.

using System;

namespace RuntimeFlowExt
{
    /// <summary>
    /// A plug-in that the host creates, hands its engine in Init, and closes when it exits.
    /// </summary>
    public interface IExtension
    {
        void Init(IEngine engine);
        void Close();
    }

    /// <summary>
    /// The host's tracing engine: raises an event for each traced call and answers what each
    /// function ID stands for.
    /// </summary>
    public interface IEngine
    {
        event Action<uint, uint, uint> FunctionEnter;   // threadID, functionID, paramsID
        event Action<uint, uint, uint> FunctionLeave;   // threadID, functionID, returnValueID
        event Action FunctionsReset;
        event Action Clear;

        FunctionInfo GetFunctionInfo(uint functionID);
    }

    public class FunctionInfo
    {
        public string className;
    }
}

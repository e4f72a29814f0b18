// Stand-in for the tracing host's saved flow format, read and written by XmlSerializer: only the
// members that RFClassGraph reads.

using System.Collections.Generic;

namespace RuntimeFlowExt
{
    public class FlowData
    {
        public FlowSummary summary;
        public List<ThreadNode> flow = new List<ThreadNode>();
    }

    public class FlowSummary
    {
        public List<KeyValuePair<uint, FunctionInfo>> functions = new List<KeyValuePair<uint, FunctionInfo>>();
    }

    /// <summary>
    /// A key and value pair that XmlSerializer can read, unlike System's.
    /// </summary>
    public class KeyValuePair<TKey, TValue>
    {
        public TKey Key;
        public TValue Value;
    }

    public class ThreadNode
    {
        public List<FlowNode> children = new List<FlowNode>();
    }

    /// <summary>
    /// One call: the function called and the calls made from it, in order.
    /// </summary>
    public class FlowNode
    {
        public uint functionID;
        public List<FlowNode> children = new List<FlowNode>();
    }
}

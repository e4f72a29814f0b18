/*
 * Tests RF.Utils.Load by writing XML to a temporary file and loading it back. One test checks that
 * the function table keeps the order of the file and that the call tree nests as written. The
 * other checks that a truncated document throws.
 */
using System;
using System.IO;
using RuntimeFlowExt;
using Xunit;

namespace RFClassGraph.Tests
{
    public class UtilsTests
    {
        [Fact]
        public void LoadReadsTheFunctionTableAndTheCallTree()
        {
            // The callee FlowNode has no children element, so its list stays the empty one its
            // initializer creates.
            FlowData flowData = RF.Utils.Load(Write(
                "<FlowData><summary><functions>" +
                "<KeyValuePairOfUInt32FunctionInfo><Key>1</Key><Value><className>Program</className></Value></KeyValuePairOfUInt32FunctionInfo>" +
                "<KeyValuePairOfUInt32FunctionInfo><Key>2</Key><Value><className>Parser</className></Value></KeyValuePairOfUInt32FunctionInfo>" +
                "</functions></summary><flow><ThreadNode><children>" +
                "<FlowNode><functionID>1</functionID><children><FlowNode><functionID>2</functionID></FlowNode></children></FlowNode>" +
                "</children></ThreadNode></flow></FlowData>"));

            Assert.Equal(2, flowData.summary.functions.Count);
            // Index 1 is the second entry, so finding key 2 there shows the pairs keep the order
            // of the file.
            Assert.Equal(2u, flowData.summary.functions[1].Key);
            Assert.Equal("Parser", flowData.summary.functions[1].Value.className);
            FlowNode caller = Assert.Single(Assert.Single(flowData.flow).children);
            Assert.Equal(1u, caller.functionID);
            FlowNode callee = Assert.Single(caller.children);
            Assert.Equal(2u, callee.functionID);
            Assert.Empty(callee.children);
        }

        [Fact]
        public void LoadThrowsOnAMalformedFile()
        {
            // The elements are never closed, so the read fails. XmlSerializer reports that failure
            // as an InvalidOperationException.
            Assert.Throws<InvalidOperationException>(() => RF.Utils.Load(Write("<FlowData><summary>")));
        }

        #region private

        private static string Write(string xml)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, xml);
            return path;
        }

        #endregion
    }
}

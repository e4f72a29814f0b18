/*
 * Reads the XML flow-data file at the given path and deserializes it into a FlowData object for
 * the class-graph window.
 */
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using RuntimeFlowExt;

namespace RF
{
    class Utils
    {
        static public FlowData Load(string path)
        {
            using (XmlReader reader = XmlReader.Create(path))
            {
                XmlSerializer ser = new XmlSerializer(typeof(FlowData));
                return ser.Deserialize(reader) as FlowData;
            }
        }
    }
}

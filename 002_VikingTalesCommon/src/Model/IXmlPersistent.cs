/*
 * Objects that write their state into an XElement and read it back from one.
 */
using System.Xml.Linq;

namespace VikingTales.Common.Model
{
    interface IXmlPersistent
    {
        void SaveToNode(XElement xml);
        void LoadFromNode(XElement xml);
    }
}

/*
 * Adds helpers for converting IXmlPersistent objects to and from XElement nodes by delegating to
 * SaveToNode and LoadFromNode, and for reading typed attribute values. Create requires a
 * parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using System;
using System.Xml.Linq;

namespace VikingTales.Common.Model
{
    internal static class IXmlPersistentExtensions
    {
        [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Global")]
        public static XElement ToXml(this IXmlPersistent src, string nodeName)
        {
            var node = new XElement(nodeName);
            src.SaveToNode(node);
            return node;
        }

        [SuppressMessage("ReSharper", "UnusedMethodReturnValue.Global")]
        public static T Create<T>(this XElement src)
            where T : IXmlPersistent, new()
        {
            var item = new T();
            item.LoadFromNode(src);
            return item;
        }

        public static T Load<T>(this T src, XElement node)
            where T : IXmlPersistent
        {
            src.LoadFromNode(node);
            return src;
        }

        public static T GetAttributeValue<T>(this XElement node, string attrName)
        {
            return GetAttributeValue<T>(node, attrName, default(T));
        }

        /// <summary>
        /// A missing attribute returns defaultValue. A present attribute, even one that is empty,
        /// goes to To&lt;T&gt;.
        /// </summary>
        public static T GetAttributeValue<T>(this XElement node, string attrName, T defaultValue)
        {
            var attr = node.Attribute(attrName);
            if (attr == null) return defaultValue;
            return attr.Value.To<T>();
        }
    }
}

/*
 * Serializes objects to XML text and back with XmlSerializer, and rounds integers up to a power of
 * two. Deserializing first strips some numeric character references, and any failure comes back as
 * the type's default value.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Xml;
using System.Xml.Serialization;

namespace VikingTales.Common.Common
{
    class Helper
    {
        public static string ToXml<T>(T obj, bool writeHeader = true, bool writeNamespace = true, bool useIndent = true)
        {
            // Uses the runtime type, so a derived object serializes with its own members; a null
            // obj throws here.
            var xmlSerializer = new XmlSerializer(obj.GetType());
            // An empty-namespace set drops the xsi and xsd declarations that the serializer
            // otherwise puts on the root element.
            var emptyNamepsaces = new XmlSerializerNamespaces(new[] { XmlQualifiedName.Empty });
            using (var stringWriter = new StringWriter())
            using (var xmlWriter = XmlWriter.Create(stringWriter, new XmlWriterSettings { OmitXmlDeclaration = !writeHeader, Indent = useIndent }))
            {
                if (writeNamespace)
                    xmlSerializer.Serialize(xmlWriter, obj);
                else
                    xmlSerializer.Serialize(xmlWriter, obj, emptyNamepsaces);
                return stringWriter.ToString();
            }
        }

        public static T FromXmlString<T>(string xmlString)
        {
            try
            {
                var xmlSerializer = new XmlSerializer(typeof(T));
                using (var reader = new StringReader(GetCleanXml(xmlString)))
                {
                    return (T)xmlSerializer.Deserialize(reader);
                }
            }
            catch
            {
                // A failed parse returns default(T), which is null for reference types, and no
                // exception reaches the caller. Null input also ends here, because Regex.Replace
                // rejects it.
                return default(T);
            }
        }

        /// <summary>
        /// The smallest power of two at or above value, e.g. 100 gives 128.
        /// </summary>
        public static int ToPowerOfTwo(int value)
        {
            // Any value of 1 or less, including 0 and negatives, returns 1.
            var result = 1;
            while (result < value) result <<= 1;
            return result;
        }

        private static string GetCleanXml(string dirtyXml)
        {
            // Removes every &#x followed by decimal digits and a semicolon, such as &#x10;, before
            // the text is parsed.
            return Regex.Replace(dirtyXml, @"&#x\d+;", string.Empty);
        }
    }
}

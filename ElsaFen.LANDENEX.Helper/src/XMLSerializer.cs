using System;
using System.Collections.Concurrent;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace ElsaFen.LANDENEX.Helper
{
    /// <summary>
    /// Writes an object to XML under a given root element name and reads it back.
    /// </summary>
    public static class XMLSerializer
    {
        // An XmlSerializer built with an XmlRootAttribute is not cached by the framework, so each
        // one is kept here and built once per type and root name.
        private static readonly ConcurrentDictionary<Tuple<Type, string>, XmlSerializer> Serializers =
            new ConcurrentDictionary<Tuple<Type, string>, XmlSerializer>();

        /// <summary>
        /// The XML of the object with the given root element name, without XML declaration or
        /// namespace attributes.
        /// </summary>
        public static IXPathNavigable Serialize<T>(T value, string rootName)
        {
            var serializer = GetSerializer(typeof(T), rootName);
            var namespaces = new XmlSerializerNamespaces();
            namespaces.Add(string.Empty, string.Empty);
            var document = new XmlDocument();
            using (var writer = new StringWriter())
            {
                using (var xmlWriter = XmlWriter.Create(writer, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    serializer.Serialize(xmlWriter, value, namespaces);
                }

                document.LoadXml(writer.ToString());
            }

            return document;
        }

        /// <summary>
        /// The object read from XML whose root element has the given name; the default of T for
        /// empty XML.
        /// </summary>
        public static T Deserialize<T>(this string xml, string rootName)
        {
            if (string.IsNullOrWhiteSpace(xml))
            {
                return default(T);
            }

            var serializer = GetSerializer(typeof(T), rootName);
            using (var reader = new StringReader(xml))
            {
                using (var xmlReader = XmlReader.Create(reader, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    return (T)serializer.Deserialize(xmlReader);
                }
            }
        }

        private static XmlSerializer GetSerializer(Type type, string rootName)
        {
            return Serializers.GetOrAdd(Tuple.Create(type, rootName), key => new XmlSerializer(key.Item1, new XmlRootAttribute(key.Item2)));
        }
    }
}

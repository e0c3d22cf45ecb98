using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

namespace RallaRia.Core.Util
{
    public static class XmlUtil
    {
        /// <summary>
        /// The encoding of an XML file, from its byte order mark or its XML declaration (UTF-8 when
        /// it names none).
        /// </summary>
        public static Encoding DetectEncoding(string filePath)
        {
            using (var reader = new XmlTextReader(filePath))
            {
                reader.MoveToContent();
                return reader.Encoding ?? Encoding.UTF8;
            }
        }

        /// <summary>
        /// The version attribute of an XSD's schema element ("1.29"), split at its dots: key 0 is
        /// the major part, key 1 the minor part.
        /// </summary>
        public static Dictionary<int, int> GetXsdFileSchemaVersion(string xsd)
        {
            var result = new Dictionary<int, int>();
            using (var reader = XmlReader.Create(new StringReader(xsd)))
            {
                reader.MoveToContent();
                string version = reader.GetAttribute("version");
                if (!string.IsNullOrEmpty(version))
                {
                    string[] parts = version.Split('.');
                    for (int i = 0; i < parts.Length; i++)
                    {
                        result[i] = int.Parse(parts[i]);
                    }
                }
            }
            return result;
        }
    }
}

using System.IO;
using System.Xml;
using System.Xml.XPath;

namespace RallaRia.Core.Util
{
    /// <summary>
    /// Runs XPath queries over one XML document. A subclass gives the prefixes its queries use
    /// through <see cref="NamespaceManager"/>.
    /// </summary>
    public abstract class XpathUtil
    {
        private readonly XPathNavigator _navigator;

        protected XpathUtil(string xml)
        {
            using (var reader = new StringReader(xml))
            {
                _navigator = new XPathDocument(reader).CreateNavigator();
            }
        }

        /// <summary>
        /// Reads the document from the stream's current position; with resetStream the stream is
        /// put back where it was afterwards.
        /// </summary>
        protected XpathUtil(Stream stream, bool resetStream)
        {
            long position = resetStream ? stream.Position : 0;
            // The caller keeps the stream: reading the document must not close it.
            _navigator = new XPathDocument(XmlReader.Create(stream, new XmlReaderSettings { CloseInput = false })).CreateNavigator();
            if (resetStream)
            {
                stream.Position = position;
            }
        }

        protected XPathNavigator Navigator
        {
            get { return _navigator; }
        }

        protected virtual XmlNamespaceManager NamespaceManager
        {
            get { return null; }
        }

        protected XPathNodeIterator GetIterator(string query)
        {
            return _navigator.Select(query, NamespaceManager);
        }

        /// <summary>
        /// The value of the first node the query finds, or an empty string when it finds none (or
        /// there is no query).
        /// </summary>
        protected string GetFirstName(string query)
        {
            if (string.IsNullOrEmpty(query))
            {
                return string.Empty;
            }
            XPathNodeIterator itr = GetIterator(query);
            return itr.MoveNext() ? itr.Current.Value : string.Empty;
        }
    }
}

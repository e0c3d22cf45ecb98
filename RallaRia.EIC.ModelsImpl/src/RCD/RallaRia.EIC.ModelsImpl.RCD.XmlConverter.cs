using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;
using System.IO;
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Abstract class for converting XML documents to support changes in schemas/namespaces.
    /// </summary>
    public abstract class XmlConverter
    {
        private string _filePath;
        private TextConverterDelegate _preProcessor;
        private TextConverterDelegate _postProcessor;

        /// <summary>
        /// Performs the actual conversion.
        /// </summary>
        /// <param name="doc">The XmlDocument to convert.</param>
        /// <returns>A DataTable if the object being converted is a table; null otherwise.</returns>
        protected abstract object DoConversion(XmlDocument doc);
        
        /// <summary>
        /// Constructs this converted with the specified XML simple card file. This convenience constructor is equivalent
        /// to calling the other constructor with null pre- and post-processors.
        /// </summary>
        /// <param name="filePath">The XML file to convert.</param>
        protected XmlConverter(string filePath)
            : this(filePath, null, null)
        {
        }

        /// <summary>
        /// Constructs this converter with the specified XML simple card file and pre- and post-processors.
        /// Text preprocessing is done prior to XML simple card reading to allow for easy changing of “tags” that do
        /// not appear as normal XML elements or attributes.
        /// Text post-processing is done just after writing of the XmlDocument and is also used to change nonstandard
        /// “tags” that will be fixed up after standard XML conversion.
        /// </summary>
        /// <param name="filePath">The XML simple card file to convert.</param>
        /// <param name="preProcessor">The text processing function to use before reading of the XML simple card file. Can be null.</param>
        /// <param name="postProcessor">The text processing function to use after writing the new XML simple card file. Can be null.</param>
        protected XmlConverter(string filePath, TextConverterDelegate preProcessor, TextConverterDelegate postProcessor)
        {
            if (filePath == null) {
                throw new ArgumentNullException("filePath");
            }
            ModelUtil.CheckFolderPath(filePath);
            _filePath = filePath;
            _preProcessor = preProcessor;
            _postProcessor = postProcessor;
        }
        
        /// <summary>
        /// Performs the conversion. Calls pre- and post-processing methods if they exist.
        /// </summary>
        public void Convert()
        {
            // Holds whatever DoConversion returns and is passed to the post-processor as its
            // context; it stays null when there is no conversion result.
            object dataTable = null;
            
            // In case encoding is other than UTF-8
            Encoding fileEncoding = XmlUtil.DetectEncoding(_filePath);
              
            // Perform pre-processing (if any)...
            if (_preProcessor != null) {
                // Pre-processing rewrites the file on disk before it is parsed, so text that would
                // stop the XML from loading, or tags that are not plain elements or attributes,
                // can be fixed first.
                DoTextConversion(_preProcessor, null, fileEncoding);
            }

            // Do the actual conversion, a tad different logic to account for post-processing...
            XmlDocument doc = LoadDoc(_filePath);
            // The conversion works only on the in-memory document; nothing reaches the file until
            // SaveDoc runs.
            dataTable = DoConversion(doc);
            // Saving overwrites the source path, so the post-processor below reads the newly saved
            // XML and not the original text.
            SaveDoc(doc, _filePath);

            // Post-processing has to run after SaveDoc, or the saved document would overwrite its
            // text changes.
            if (_postProcessor != null) {
                // It reuses the encoding detected before pre-processing, so the file keeps its
                // original encoding after both text passes.
                DoTextConversion(_postProcessor, dataTable, fileEncoding);
            }
        }

        /// <summary>
        /// Loads through an XmlReader over the import stream; the stream is disposed once the
        /// document has been built in memory.
        /// </summary>
        private static XmlDocument LoadDoc(string filePath)
        {
            XmlDocument doc = new XmlDocument();
            using (Stream stream = ModelUtil.CreateImportStream(filePath)) {
                XmlReader reader = XmlReader.Create(stream);
                doc.Load(reader);
            }
            return doc;
        }

        private static void SaveDoc(XmlDocument doc, string filePath)
        {
            string extension = String.Empty;
            string uniqueFilePath = String.Empty;
            // The extension and unique path returned here are not used; the document is written
            // back to the same filePath it was read from.
            using (Stream stream = ModelUtil.CreateExportStream(filePath, out extension, out uniqueFilePath, true)) {
                doc.Save(stream);
            }
        }

        /// <summary>
        /// Changes all elements in the specified document that have a given name to a new namespace.
        /// Note: This method will not modify child elements of the affected elements. Use the 5 arg version to change
        /// this behavior.
        /// Callers should use this before modifying the targeted elements' inner xml. If an existing column has child 
        /// elements that need to be removed, use XmlNode.RemoveAll().
        /// EntityNamespacePrefix will be used as the prefix for all changed elements.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elem">The name of the elements to be changed.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="ns">The namespace URI to be set on the found elements.</param>
        protected static void ChangeElementsNamespace(XmlDocument doc, string elem, string nsURI, string ns)
        {
            ChangeElementsNamespace(doc, elem, nsURI, ns, false);
        }

        /// <summary>
        /// Overload of ChangeElementsNamespace(XmlDocument, string, string, string) that takes collection of strings as
        /// names of elements to search for.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elems">Collection of elements to search for.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="ns">The namespace URI to be set on the found elements.</param>
        protected static void ChangeElementsNamespace(XmlDocument doc, ICollection<string> elems, string nsURI, string ns)
        {
            ChangeElementsNamespace(doc, elems, nsURI, ns, false);
        }

        /// <summary>
        /// Changes all elements in the specified document to a new namespace.
        /// Callers should use this before modifying the targeted elements' inner xml. If an existing column has child 
        /// elements that need to be removed, use XmlNode.RemoveAll()
        /// EntityNamespacePrefix will be used as the prefix for all changed elements.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elem">The name of the elements to be changed.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="ns">The namespace URI to be set on the found elements.</param>
        /// <param name="changeChildElements">Indicates whether to recurively change child elements as well.</param>
        protected static void ChangeElementsNamespace(XmlDocument doc, string elem, string nsURI, string ns, bool changeChildElements)
        {
            ChangeElementsNamespace(doc, new string[] { elem }, nsURI, ns, changeChildElements);
        }

        /// <summary>
        /// Overload of ChangeElementsNamespace(XmlDocument, string, string, string, bool) that takes a collection of
        /// strings as names of elements to search for.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elems">Collection of elements to search for.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="ns">The namespace URI to be set on the found elements.</param>
        /// <param name="changeChildElements">Indicates whether to recurively change child elements as well.</param>
        protected static void ChangeElementsNamespace(XmlDocument doc, ICollection<string> elems, string nsURI, string ns, bool changeChildElements)
        {
            foreach (string tagName in elems)
            {
                // The lookup matches on local name and namespace URI, so elements already in
                // another namespace are skipped; running the conversion a second time finds
                // nothing to change.
                XmlNodeList nodes = doc.GetElementsByTagName(tagName, nsURI);
                // Only the xmlns attribute is changed below and no nodes are added or removed, so
                // looping over the live list is fine.
                foreach (XmlNode node in nodes)
                {
                    ChangeNamespace(node, ns, changeChildElements);
                }
            }
        }

        /// <summary>
        /// Changes all elements in the specified document to a new prefix.
        /// EntityNamespaceUri will be used as the namespace URI if node.Prefix is null.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elem">The name of the elements to be changed.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="prefix">The prefix to be set on the found elements.</param>
        protected static void ChangeElementsPrefix(XmlDocument doc, string elem, string nsURI, string prefix)
        {
            ChangeElementsPrefix(doc, elem, nsURI, prefix, false);
        }

        /// <summary>
        /// Overload of ChangeElementsPrefix(XmlDocument, string, string, string) that takes a collection of strings as
        /// names of elements to search for.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elems">Collection of elements to search for.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="prefix">The prefix to be set on the found elements.</param>
        protected static void ChangeElementsPrefix(XmlDocument doc, ICollection<string> elems, string nsURI, string prefix)
        {
            ChangeElementsPrefix(doc, elems, nsURI, prefix, false);
        }

        /// <summary>
        /// Changes all elements in the specified document to a new prefix.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elem">The name of the elements to be changed.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="prefix">The prefix to be set on the found elements.</param>
        /// <param name="changeChildElements">Indicates whether to recurively change child elements as well.</param>
        protected static void ChangeElementsPrefix(XmlDocument doc, string elem, string nsURI, string prefix, bool changeChildElements)
        {
            ChangeElementsPrefix(doc, new string[] { elem }, nsURI, prefix, changeChildElements);
        }

        /// <summary>
        /// Overload of ChangeElementsPrefix(XmlDocument, string, string, string, bool) that takes a collection of
        /// strings as names of elements to search for.
        /// </summary>
        /// <param name="doc">The XmlDocument to search.</param>
        /// <param name="elems">Collection of elements to search for.</param>
        /// <param name="nsURI">The namespace URI of the elements to be changed.</param>
        /// <param name="prefix">The prefix to be set on the found elements.</param>
        /// <param name="changeChildElements">Indicates whether to recurively change child elements as well.</param>
        protected static void ChangeElementsPrefix(XmlDocument doc, ICollection<string> elems, string nsURI, string prefix, bool changeChildElements)
        {
            foreach(string tagName in elems){
                XmlNodeList nodes = doc.GetElementsByTagName(tagName, nsURI);
                for (int index = 0; index < nodes.Count; index++)
                {
                    // Uses an index loop over the live node list; this is fine only because
                    // changing the prefix does not change the element's local name or namespace
                    // URI.
                    ChangePrefix(nodes[index], prefix, changeChildElements);
                }
            }
        }

        /// <summary>
        /// A nifty method to change namespaces for nodes. Due to bugs with System.Xml.XmlDocument.ReplaceChild
        /// you sometimes have to resort to HTML/regex style "search-and-replace".
        /// Just for completeness.
        /// </summary>
        /// <param name="node">The XmlNode to change the namespace for.</param>
        /// <param name="ns">The new namespace to use.</param>
        /// <param name="changeChildNodes">Indicates whether to recursively change namespaces for child nodes.</param>
        protected static void ChangeNamespace(XmlNode node, string ns, bool changeChildNodes)
        {
            // Change "inherited" namespaces...
            if (node.NodeType == XmlNodeType.Element) {
                // A null ns removes the default-namespace declaration from the element; any other
                // value, including an empty string, is written as xmlns="...".
                if(ns == null) {
                    ((XmlElement)node).RemoveAttribute("xmlns");
                } else {
                    ((XmlElement)node).SetAttribute("xmlns", ns);
                }
                
                // Recursively change namespaces for all child elements if necessary.
                if (node.HasChildNodes) {
                    // With changeChildNodes false this loop visits the children but changes
                    // nothing, so only the matched element itself gets the attribute.
                    foreach (XmlNode childNode in node.ChildNodes) {
                        if (changeChildNodes) {
                            // Non-element children such as text are passed in as well, but the
                            // NodeType check at the top leaves them unchanged.
                            ChangeNamespace(childNode, ns, changeChildNodes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// A nifty method to change prefixes for nodes. Due to bugs with System.Xml.XmlDocument.ReplaceChild
        /// you sometimes have to resort to HTML/regex style "search-and-replace".  Just for completeness.
        /// </summary>
        /// <param name="node">The XmlNode to change the prefix for.</param>
        /// <param name="prefix">The prefix to use.</param>
        /// <param name="changeChildNodes">Indicates whether to recursively change prefixes for child nodes.</param>
        protected static void ChangePrefix(XmlNode node, string prefix, bool changeChildNodes)
        {
            // Only elements are handled; attributes and text nodes are never given a prefix.
            if (node.NodeType == XmlNodeType.Element) {
                // Change "inherited" prefix, but only if it isn't already set...
                if (node.Prefix == string.Empty) {
                    // An existing prefix is left as it is, so only elements that inherit the
                    // default namespace get the new prefix.
                    node.Prefix = prefix;
                }
                
                // Recursively change prefixes for all child elements if necessary.
                if (node.HasChildNodes) {
                    foreach (XmlNode childNode in node.ChildNodes){
                        if (changeChildNodes) {
                            ChangePrefix(childNode, prefix, changeChildNodes);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Quick helper method to remove a string from another string.
        /// Useful with nonstandard objects, where XML is intermingled.
        /// </summary>
        /// <param name="text">The text to remove a substring from.</param>
        /// <param name="textToRemove">The substring to remove.</param>
        /// <returns>The new text minus the substring.</returns>
        protected static string RemoveAllInstances(string text, string textToRemove)
        {
            int index = text.IndexOf(textToRemove);
            // An empty textToRemove would match at index 0 forever, so the length check ends the
            // loop right away and the text is returned unchanged.
            while (index >= 0 && textToRemove.Length > 0)
            {
                text = text.Remove(index, textToRemove.Length);
                // The search resumes at the removal point, so text that joins up across a removal
                // is removed too. Example: removing "ab" from "aabb" leaves "ab" at index 0, which
                // is then removed, giving "".
                index = text.IndexOf(textToRemove, index);
            }
            return text;
        }

        /// <summary>
        /// Creates a new XmlDocument from the specified XML.
        /// </summary>
        /// <param name="xml">String of xml to load into the new XmlDocument.</param>
        /// <returns>A new XmlDocument from the specified XML.</returns>
        protected static XmlDocument CreateDocument(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            return doc;
        }

        private void DoTextConversion(TextConverterDelegate preOrPostProcessor, object context, Encoding fileEncoding)
        {
            string text = File.ReadAllText(_filePath, fileEncoding);
            // Reads and writes with the same encoding, so the processor sees the text decoded and
            // the file keeps its encoding; the whole file is held in memory.
            File.WriteAllText(_filePath, preOrPostProcessor(text, context), fileEncoding);
        }

        /// <summary>
        /// Convenience delegate declaration for text conversion.
        /// </summary>
        /// <param name="text">The file text.</param>
        /// <param name="context">The processing context (if any).</param>
        /// <returns>The converted text.</returns>
        protected delegate string TextConverterDelegate(string text, object context);
    }
}

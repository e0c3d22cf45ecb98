/*
 * Rewrites an XML file in place in up to four steps. An optional text pre-pass runs over the raw
 * file, then the file is loaded into a DOM and reshaped by the subclass's DoConversion, saved back
 * to the same path, and finally given an optional text post-pass. The encoding is detected once,
 * before anything is written, and reused for both text passes. The object returned by DoConversion
 * is passed to the post-processor as context, while the pre-processor always receives null. The
 * three subclasses fix catalog namespaces by setting or removing xmlns attributes on named
 * elements, and one of them also swaps a namespace string in the raw text before parsing.
 */
using System.IO;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD;
using RallaRia.Core.Util;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.XmlConverter
{
    public abstract class XmlConverter
    {
        #region Members

        #region Private

        /// <summary>
        /// Read and overwritten by every step of Convert.
        /// </summary>
        private readonly string _filePath;
        /// <summary>
        /// Either processor may be null, in which case Convert skips that text pass.
        /// </summary>
        private readonly TextConverterDelegate _preProcessor;
        private readonly TextConverterDelegate _postProcessor;

        #endregion

        #endregion

        #region Constructors

        protected XmlConverter(string filePath)
            : this(filePath, null, null)
        {
        }

        protected XmlConverter(
            string filePath,
            TextConverterDelegate preProcessor,
            TextConverterDelegate postProcessor)
        {
            #region Validate Arguments

            // Checked before ModelUtil.VerifyIsFile, so the path is stored only after both checks
            // return.
            if (filePath == null)
            { throw new System.ArgumentNullException("filePath"); }

            ModelUtil.
                VerifyIsFile(filePath);
            _filePath = filePath;

            #endregion

            _preProcessor = preProcessor;
            _postProcessor = postProcessor;
        }

        #endregion

        #region Methods

        /// <summary>
        /// The order matters. The pre-pass writes the file before LoadDocument parses it, so text
        /// fixes are visible to the parser. SaveDocument runs before the post-pass, so the
        /// post-processor sees the converted XML.
        /// </summary>
        public void Convert()
        {
            // detect the encoding - if this operation fails the exception
            // needs to bubble up from here.
            var encoding = Core.Util.XmlUtil.
                DetectEncoding(_filePath);

            if (_preProcessor != null)
            {
                DoProcessing(_preProcessor, null, encoding);
            }

            XmlDocument doc = LoadDocument(_filePath);
            object context = DoConversion(doc);
            SaveDocument(doc, _filePath);

            if (_postProcessor != null)
            {
                DoProcessing(_postProcessor, context, encoding);
            }
        }

        #region Static Methods

        /// <summary>
        /// The import stream is disposed as soon as Load finishes, so the file is no longer open
        /// when SaveDocument later writes to the same path.
        /// </summary>
        private static XmlDocument LoadDocument(string filePath)
        {
            var doc = new
                XmlDocument();

            using (var s = ModelUtil.
                CreateImportStream(filePath))
            {
                XmlReader reader = XmlReader.
                                       Create(s);
                doc.Load(reader);
            }

            return doc;
        }

        /// <summary>
        /// The temporary and backup paths returned by CreateExportStream are not used here.
        /// </summary>
        private static void SaveDocument(
            XmlDocument doc,
            string filePath)
        {
            string tmp;
            string backupPath;

            using (var stream = ModelUtil.
                CreateExportStream(
                    filePath,
                    out tmp,
                    out backupPath,
                    true))
            {
                doc.Save(stream);
            }
        }

        /// <summary>
        /// Every overload funnels into the list-based one; changeChildElements defaults to false.
        /// </summary>
        protected static void ChangeElementsNamespace(
            XmlDocument doc,
            string elem,
            string nsUri,
            string ns)
        {
            ChangeElementsNamespace(doc, elem, nsUri, ns, false);
        }

        protected static void ChangeElementsNamespace(
            XmlDocument doc,
            ICollection<string> elems,
            string nsUri,
            string ns)
        {
            ChangeElementsNamespace(doc, elems, nsUri, ns, false);
        }

        protected static void ChangeElementsNamespace(
            XmlDocument doc,
            string elem,
            string nsUri,
            string ns,
            bool changeChildElements)
        {
            ChangeElementsNamespace(doc,
                                    new List<string> {elem},
                                    nsUri,
                                    ns,
                                    changeChildElements);
        }

        /// <summary>
        /// GetElementsByTagName matches on local name plus namespace URI. Only the xmlns attribute
        /// changes, and each node keeps the NamespaceURI it was loaded with, so the live list being
        /// iterated keeps the same members.
        /// </summary>
        protected static void ChangeElementsNamespace(
            XmlDocument doc,
            ICollection<string> elems,
            string nsUri,
            string ns,
            bool changeChildElements)
        {
            foreach (string elem in elems)
            {
                var list =
                    doc.GetElementsByTagName(elem, nsUri);

                foreach (XmlNode node in list)
                {
                    ChangeNamespace(node, ns, changeChildElements);
                }
            }
        }

        protected static void ChangeElementsPrefix(
            XmlDocument doc,
            string elem,
            string nsUri,
            string prefix)
        {
            ChangeElementsPrefix(doc, elem, nsUri, prefix, false);
        }

        protected static void ChangeElementsPrefix(
            XmlDocument doc,
            ICollection<string> elems,
            string nsUri,
            string prefix)
        {
            ChangeElementsPrefix(doc, elems, nsUri, prefix, false);
        }

        protected static void ChangeElementsPrefix(
            XmlDocument doc,
            string elem,
            string nsUri,
            string prefix,
            bool changeChildElements)
        {
            ChangeElementsPrefix(doc,
                                 new List<string> {elem},
                                 nsUri,
                                 prefix,
                                 changeChildElements);
        }

        /// <summary>
        /// Elements are visited by index over the live node list. Setting a prefix leaves the
        /// namespace URI unchanged, so the list's membership holds during the loop.
        /// </summary>
        protected static void ChangeElementsPrefix(
            XmlDocument doc,
            ICollection<string> elems,
            string nsUri,
            string prefix,
            bool changeChildElements)
        {
            foreach (string elem in elems)
            {
                XmlNodeList list = doc.
                    GetElementsByTagName(elem, nsUri);

                for (int i = 0; i < list.Count; ++i)
                {
                    ChangePrefix(
                        list[i],
                        prefix,
                        changeChildElements);
                }
            }
        }

        /// <summary>
        /// Nodes that are not elements, such as text, are ignored, so recursion only descends
        /// through elements.
        /// </summary>
        protected static void ChangeNamespace(
            XmlNode node,
            
            // Pass null to remove the attribute (it's always optional)
            string ns,
            bool changeChildNodes)
        {
            if (node.NodeType == XmlNodeType.Element)
            {
                // Only null removes the attribute; any other string is set as the xmlns value.
                if (ns == null)
                {
                    (node as XmlElement)
                        .RemoveAttribute("xmlns");
                }
                else
                {
                    (node as XmlElement)
                        .SetAttribute("xmlns", ns);
                }

                if (changeChildNodes && node.HasChildNodes)
                {
                    foreach (XmlNode child
                        in node.ChildNodes)
                    {
                        ChangeNamespace(child,
                                        ns,
                                        true);
                    }
                }
            }
        }

        /// <summary>
        /// Existing prefixes are kept. For example, with prefix p, &lt;Setup&gt; becomes
        /// &lt;p:Setup&gt; while &lt;a:Setup&gt; stays unchanged.
        /// </summary>
        protected static void ChangePrefix(
            XmlNode node,
            string prefix,
            bool changeChildNodes)
        {
            if (node.NodeType == XmlNodeType.
                                     Element)
            {
                if (node.Prefix == string.Empty)
                {
                    node.Prefix = prefix;
                }

                if (changeChildNodes && node.HasChildNodes)
                {
                    foreach (XmlNode child
                        in node.ChildNodes)
                    {
                        ChangePrefix(child,
                                     prefix,
                                     true);
                    }
                }
            }
        }

        /// <summary>
        /// Search resumes at the removal point, so an occurrence formed across that point is
        /// caught. For example, removing "ab" from "xabab" gives "xab" and then "x". The length
        /// guard stops an endless loop, because IndexOf with an empty string always returns 0.
        /// </summary>
        protected static string RemoveAllInstances(
            string text,
            string textToRemove)
        {
            int startPosition = text.
                IndexOf(textToRemove);
            while (startPosition >= 0 && textToRemove.Length > 0)
            {
                text = text.
                    Remove(startPosition, textToRemove.Length);
                startPosition = text.
                    IndexOf(textToRemove, startPosition);
            }

            return text;
        }

        protected static XmlDocument CreateDocument(string xml)
        {
            // With a null resolver, external DTDs and entities are not fetched while parsing the
            // string.
            var doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.LoadXml(xml);
            return doc;
        }

        #endregion

        #region Instance Methods

        /// <summary>
        /// The whole file is read into memory in the detected encoding, passed through the
        /// converter with the context, and written back in that same encoding.
        /// </summary>
        private void DoProcessing(
            TextConverterDelegate converter,
            object context,
            Encoding encoding)
        {
            var text = Core.FileSystem.Current.
                ReadAllText(_filePath, encoding);

            Core.FileSystem.Current.
                WriteAllText(_filePath,
                             converter(text, context),
                             encoding);
        }

        /// <summary>
        /// The value returned here is passed unchanged to the post-processor as its context.
        /// </summary>
        protected abstract object DoConversion(XmlDocument doc);

        #endregion

        #endregion

        #region Misc

        protected delegate string TextConverterDelegate(
            string text,
            object context);

        #endregion
    }

    /// <summary>
    /// Raw text in the old AB-curve namespace is renamed to the field namespace before parsing.
    /// After that, the listed elements found in the field namespace get an empty xmlns attribute.
    /// </summary>
    public class FieldABCurveCatalogConverter :
        XmlConverter
    {
        private const string _nsURI = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";
        private const string _invalidNsURI = "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport";

        /// <summary>
        /// Filled once in the static constructor and shared by all instances.
        /// </summary>
        private static readonly List<string> _nodesToChange;

        static FieldABCurveCatalogConverter()
        {
            _nodesToChange = new List<string>();
            _nodesToChange.Add("FileSchemaVersion");
            _nodesToChange.Add("SourceApp");
            _nodesToChange.Add("Setup");
            _nodesToChange.Add("SpatialItems");
            _nodesToChange.Add("ABCurve");
        }

        public FieldABCurveCatalogConverter(string filePath)
            :
            base(filePath, PreProcessor, null)
        {
        }

        protected override object DoConversion(XmlDocument doc)
        {
            ChangeElementsNamespace(doc,
                                    _nodesToChange,
                                    _nsURI,
                                    ""); //(in general AbCurveCatalogFromFfPlanner files do not have prefixes.)             

            return null;
        }

        /// <summary>
        /// The URNs contain no regex metacharacters, so Regex.Replace acts here as a literal
        /// replacement of every occurrence.
        /// </summary>
        private static string PreProcessor(string text, object context)
        {
            string originalNode = string.Format("xmlns=\"{0}\"", _invalidNsURI);
            string updatedNode = string.Format("xmlns=\"{0}\"", _nsURI);

            return Regex.Replace(text, originalNode, updatedNode);
        }
    }

    /// <summary>
    /// Takes SpatialCatalog elements that are in no namespace and sets their xmlns attribute to the
    /// field catalog URN; this converter has no text passes.
    /// </summary>
    public class FieldExportCatalogConverter : XmlConverter
    {
        private const string _nsURI = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";

        private static readonly List<string> _nodesToChange;

        static FieldExportCatalogConverter()
        {
            _nodesToChange = new List<string>();
            _nodesToChange.Add("SpatialCatalog");
        }

        public FieldExportCatalogConverter(string filePath)
            : base(filePath)
        {
        }

        protected override object DoConversion(XmlDocument doc)
        {
            ChangeElementsNamespace(
                doc,
                _nodesToChange,
                "",
                _nsURI);

            return null;
        }
    }

    /// <summary>
    /// Takes Setup and FlagSessionLayer elements that are in no namespace and sets their xmlns
    /// attribute to the flag catalog URN. Their children are left unchanged because the child flag
    /// defaults to false.
    /// </summary>
    public class FieldFlagCatalogConverter : XmlConverter
    {
        private const string _nsURI = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags";

        private static readonly List<string> _nodesToChange;

        static FieldFlagCatalogConverter()
        {
            _nodesToChange = new List<string>();
            _nodesToChange.Add("Setup");
            _nodesToChange.Add("FlagSessionLayer");
        }

        public FieldFlagCatalogConverter(string filePath) : base(filePath)
        {
        }

        protected override object DoConversion(XmlDocument doc)
        {
            XmlConverter.ChangeElementsNamespace(
                doc, 
                _nodesToChange, 
                "", 
                _nsURI);

            return null;
        }
    }
}

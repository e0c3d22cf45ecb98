using System;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    /// <summary>
    /// Xpath util class for spatial catalog file and field. 
    /// In essence, this class exist to perform certain advanced queries against
    /// SpatialCatalogType. These queries traditionally are done via Xslt and methods
    /// of this class can serve as a replacement for Xslt.
    /// </summary>
    public class FieldImportExportXpathUtil : RcdXpathUtil
    {
        #region Constants

        /// <summary>
        /// XPath to obtain the FieldId XPath attribute value within the spatial catalog.
        /// </summary>
        private static readonly string FieldIdQuery;

        private static readonly string CommonQuery;

        private static readonly string ClientQuery;

        private static readonly string FarmQuery;

        private static readonly string FieldQuery;

        #endregion Constants

        #region Static CTOR

        static FieldImportExportXpathUtil()
        {
            // Unlike the other queries this one is not rooted with "/", and SpatialItems and Setup
            // carry no prefix, so they match only elements in no namespace.
            FieldIdQuery = string.Format("{0}:SpatialCatalog/SpatialItems/@eridFieldRef", SpatialCatalog7.Namespace);
            CommonQuery = string.Format("/{0}:SpatialCatalog/Setup", SpatialCatalog7.Namespace);
            ClientQuery = string.Format("{0}/{1}:Participant/{1}:Client/@name", CommonQuery, SetupFile.Prefix);
            FarmQuery = string.Format("{0}/{1}:Farm/@name", CommonQuery, SetupFile.Prefix);
            FieldQuery = string.Format("{0}/{1}:Field/@name", CommonQuery, SetupFile.Prefix);
        }

        #endregion Static CTOR

        #region CTOR

        public FieldImportExportXpathUtil(string xml) : base(xml, SpatialCatalog7.QualifiedNamespaces)
        {
        }

        public FieldImportExportXpathUtil(Stream stream) : this(stream, false) { }

        public FieldImportExportXpathUtil(Stream stream, bool resetStream) :
            base(stream, resetStream, SpatialCatalog7.QualifiedNamespaces)
        {
        }

        #endregion CTOR

        #region Properties
        /// <summary>
        /// Decides whether the file contains a 'vrHeadlandOffset' entry
        /// </summary>
        public bool ContainsExteriorHeadlandOffset
        {
            get
            {
                // A plain text search over the whole document; the word anywhere, even in a value
                // or comment, makes this true.
                var result = Navigator.InnerXml.Contains("vrHeadlandOffset");

                return result;
            }
        }

        public override string FieldID
        {
            get
            {
                string fieldIdString = ModelUtil.RemoveGuidBraces(GetFirstName(FieldIdQuery));
                return fieldIdString;
            }
        }

        #endregion Properties

        protected override string ClientNameQuery
        {
            get { return ClientQuery; }
        }

        protected override string FarmNameQuery
        {
            get { return FarmQuery; }
        }

        protected override string FieldNameQuery
        {
            get { return FieldQuery; }
        }
   }
}

/*
 * Supplies the XPath queries a shared RCD XPath base class needs to read field flag documents that
 * use the SpatialCatalog4 namespace. The static constructor builds absolute queries once for the
 * type: the field GUID from eridFieldRef on SpatialItems, plus the client, farm and field names
 * under the catalog's Setup element using the setup file prefix. The constructors pass
 * SpatialCatalog4.QualifiedNamespaces to the base class along with the source.
 */
using System.IO;
using System.Xml.XPath;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    public class FieldFlagXpathUtil : RcdXpathUtil
    {
        #region Constants

        private static readonly string FieldIdQuery;

        private static readonly string CommonQuery;

        private static readonly string ClientQuery;

        private static readonly string FarmQuery;

        private static readonly string FieldQuery;

        #endregion Constants

        #region Static CTOR

        static FieldFlagXpathUtil()
        {
            FieldIdQuery = string.Format("/{0}:SpatialCatalog/{0}:SpatialItems/@eridFieldRef", SpatialCatalog4.Namespace);
            CommonQuery = string.Format("/{0}:SpatialCatalog/{0}:Setup", SpatialCatalog4.Namespace);
            // Client sits one level deeper, inside Participant, while Farm and Field are direct
            // children of Setup.
            ClientQuery = string.Format("{0}/{1}:Participant/{1}:Client/@name", CommonQuery, SetupFile.Prefix);
            FarmQuery = string.Format("{0}/{1}:Farm/@name", CommonQuery, SetupFile.Prefix);
            FieldQuery = string.Format("{0}/{1}:Field/@name", CommonQuery, SetupFile.Prefix);
        }

        #endregion Static CTOR

        #region CTOR

        public FieldFlagXpathUtil(string xml) : base(xml, SpatialCatalog4.QualifiedNamespaces)
        {
        }

        public FieldFlagXpathUtil(Stream stream) : this(stream, false) { }

        public FieldFlagXpathUtil(Stream stream, bool resetStream) :
            base(stream, resetStream, SpatialCatalog4.QualifiedNamespaces)
        {
        }

        #endregion CTOR

        #region Properties

        /// <summary>
        /// This query is rooted and reads eridFieldRef from SpatialItems itself, not from any
        /// descendant; braces are stripped from the first value found.
        /// </summary>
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

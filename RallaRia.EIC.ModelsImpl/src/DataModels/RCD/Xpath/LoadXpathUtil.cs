/*
 * Reads fields of an RCD load XML document by XPath, using the namespaces from RCDLoadFile. Crop
 * year and load number come straight from attributes of LoadIdentity. Load name and destination
 * take two lookups: a reference attribute gives an erid, which then selects a
 * UserDefinedTypeInstance under Setup whose name is returned. The client, farm and field queries
 * and FieldID are null for this file type.
 */
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common;
using System.IO;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath
{
    public class LoadXpathUtil : RcdXpathUtil
    {
        private static readonly string CommonQuery;
        private static readonly string CropSeasonQuery;
        private static readonly string LoadNameEridQuery;
        private static readonly string LoadDetailNameFetchQuery;
        private static readonly string LoadDestinationEridQuery;
        private static readonly string LoadNumberQuery;

        static LoadXpathUtil()
        {
            // CommonQuery must be assigned before LoadDetailNameFetchQuery, which is built from
            // it; if the order were swapped, it would be interpolated as an empty string.
            CommonQuery = $"/{RCDLoadFile.Prefix}:RCDLoadFile/{RCDLoadFile.Prefix}:Setup";
            CropSeasonQuery = $"/{RCDLoadFile.Prefix}:RCDLoadFile/{RCDLoadFile.Prefix}:LoadIdentity/@cropYear";
            LoadNumberQuery = $"/{RCDLoadFile.Prefix}:RCDLoadFile/{RCDLoadFile.Prefix}:LoadIdentity/@loadNumber";
            LoadDetailNameFetchQuery = $"/{CommonQuery}/{SetupFile.Prefix}:UserDefinedType/{SetupFile.Prefix}:UserDefinedTypeInstance";
            LoadNameEridQuery = $"/{RCDLoadFile.Prefix}:RCDLoadFile/{RCDLoadFile.Prefix}:LoadIdentity/@loadNameRef";
            LoadDestinationEridQuery = $"/{RCDLoadFile.Prefix}:RCDLoadFile/{RCDLoadFile.Prefix}:LoadIdentity/@loadDestinationRef";
        }

        public LoadXpathUtil(string xml)
            : base(xml, RCDLoadFile.QualifiedNamespaces)  { }
        public LoadXpathUtil(Stream stream) : this(stream, false) { }
        /// <summary>
        /// resetStream is passed to the base unchanged; the single-argument stream overload uses
        /// false.
        /// </summary>
        public LoadXpathUtil(Stream stream, bool resetStream) : base(stream, resetStream, RCDLoadFile.QualifiedNamespaces) { }

        public override bool IsValid
        {
            // A document counts as valid when its LoadIdentity has a non-empty cropYear attribute.
            get { return !string.IsNullOrEmpty(CropSeason); }
        }

        public override string FieldID
        {
            get { return null; }
        }

        public string CropSeason
        {
            get { return GetFirstName(CropSeasonQuery); }
        }

        public string LoadNumber
        {
            get { return GetFirstName(LoadNumberQuery); }
        }

        public string LoadName
        {
            get{ return GetReferencingLoadDetailName(LoadNameEridQuery, LoadDetailNameFetchQuery); }
        }

        public string LoadDestination
        {
            get { return GetReferencingLoadDetailName(LoadDestinationEridQuery, LoadDetailNameFetchQuery); }
        }

        protected override string ClientNameQuery
        {
            get { return null; }
        }

        protected override string FarmNameQuery
        {
            get { return null; }
        }

        protected override string FieldNameQuery
        {
            get { return null; }
        }

        private string GetReferencingLoadDetailName(string eridQuery, string fetchQuery)
        {
            // The inner GetFirstName reads the reference value. For example, if loadNameRef is X,
            // the outer query selects the @name of the UserDefinedTypeInstance whose erid is 'X'.
            return GetFirstName($"{fetchQuery}[@erid='{GetFirstName(eridQuery)}']/@name");
        }
    }
}

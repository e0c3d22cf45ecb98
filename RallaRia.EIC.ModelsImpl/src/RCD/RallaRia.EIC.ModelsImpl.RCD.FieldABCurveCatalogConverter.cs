using System;
using System.Collections.Generic;
using System.Xml;
using System.Text.RegularExpressions;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Moves field and AB-curve catalog files from the ABCurveFieldImportExport namespace to
    /// FieldImportExport. The main rename is a text replace done before parsing.
    /// </summary>
    public class FieldABCurveCatalogConverter : XmlConverter
    {
        private const string FieldImportExport_NamespaceUri = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport";
        private const string Old_FieldImportExport_NamespaceUri = "urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport";

        /// <summary>
        /// Static List of xml-Elements that shall change, even if CHILDS are effected as well (e.g. if they are not prefixed explicitly)
        /// </summary>
        private static readonly List<string> changingElements_WithChilds = new List<string>();
        
        /// <summary>
        /// static constructor of the class. fills changeingElements_WithChilds with the needed values.
        /// </summary>
        static FieldABCurveCatalogConverter(){

            // Top-level elements that DoConversion passes to ChangeElementsNamespace in the
            // current namespace.
            changingElements_WithChilds.Add("FileSchemaVersion");
            changingElements_WithChilds.Add("SourceApp");
            changingElements_WithChilds.Add("Setup");
            changingElements_WithChilds.Add("SpatialItems");

        }

        /// <summary>
        /// standard constructor of an instance of this class. it registers PreProcess as the text pre-processor.
        /// </summary>
        /// <param name="filePath">the path to the catalog which shall be converted</param>
        public FieldABCurveCatalogConverter(string filePath):base(filePath, new TextConverterDelegate(PreProcess), null)
        {
        }

        /// <summary>
        /// The actual conversion procedure which overwrites the dummy method in the parent class 
        /// returns always null, can be changed if anything in the API is changed to a return, of our choise
        /// </summary>
        /// <param name="doc">the document of the catalog which shall be converted</param>
        /// <returns>null allways at the moment</returns>
        protected override object DoConversion(XmlDocument doc)
        {
            // Runs after PreProcess has renamed the namespace, which is why it searches the new
            // URI. The empty string writes an explicit xmlns="" on the listed elements; null would
            // remove the attribute instead.
            ChangeElementsNamespace(doc, changingElements_WithChilds, FieldABCurveCatalogConverter.FieldImportExport_NamespaceUri, "");
            return null;
        }

        /// <summary>
        /// Preprocess method, which changes all xmlns ="urn:schemas-rallaria-com:RCD:SpatialCatalog:ABCurveFieldImportExport"
        /// to xmlns ="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport"
        /// </summary>
        /// <param name="text">the text content of the catalog which shall be converted</param>
        /// <param name="context">the processing context (not used)</param>
        /// <returns>the content with changed namespaces</returns>
        private static string PreProcess(string text, object context)
        {
            // Change namespaces...
            string oldNs = string.Format("xmlns=\"{0}\"", Old_FieldImportExport_NamespaceUri);
            // Only the exact form xmlns="..." with double quotes and no spaces is matched;
            // prefixed declarations or single quotes keep the old URI.
            string newNs = string.Format("xmlns=\"{0}\"", FieldImportExport_NamespaceUri);

            // The URI is used as a regex pattern unescaped; its colons and dashes are literal, and
            // "." would match any character.
            return Regex.Replace(text, oldNs, newNs);
        }
    }
}

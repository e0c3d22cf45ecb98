/*
 * Moves SpatialCatalog elements from the empty namespace into the field spatial catalog namespace
 * through the shared XmlConverter helper. The name list is built once in the static constructor,
 * and DoConversion returns null because it produces no separate object.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using System.Xml.XPath;

namespace RallaRia.EIC.ModelsImpl.RCD
{
	public class FieldExportCatalogConverter : XmlConverter
	{
		private static readonly List<string> _elementsToChangeRootNs;
		private const string FIELD_NAMESPACE = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field";

        static FieldExportCatalogConverter()
        {
            _elementsToChangeRootNs = new List<string>();
            _elementsToChangeRootNs.Add("SpatialCatalog");
        }

		public FieldExportCatalogConverter(String filePath) : base(filePath)
		{}

		protected override Object DoConversion(XmlDocument doc)
		{
            XmlConverter.ChangeElementsNamespace(doc, _elementsToChangeRootNs, "", FIELD_NAMESPACE);
			return null;
		}
	}
}

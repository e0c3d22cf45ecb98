#region [Base class usings]

using System;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.Utilities;
using System.Xml;
using System.Xml.XPath;
using System.IO;

#endregion

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Contains all the attributes that are necessary to represent a 
    /// reference layer within the catalog.
    /// </summary>
    public class ReferenceLayer : SpatialItem, ICustomSerializable
    {
        /// <summary>
        /// Serialize dereferences this field without a null check, so it must be set before the
        /// layer is written.
        /// </summary>
        private ReferenceDataValue _referenceDataValue;
		private ISpatialRasterLayer _referenceLayer;
		/// <summary>
		/// Starts as an empty string, so Serialize has a value to write even when no name was
		/// assigned.
		/// </summary>
		private string _name = string.Empty;
		/// <summary>
        /// default constructor.
        /// </summary>
        public ReferenceLayer() : base()
        {
        }
		/// <summary>
		/// constructor which assigns the variables to the instance variables
		/// </summary>
		/// <param name="lastModified">Last modified date time.</param>
		/// <param name="sourceNode">Source Node.</param>
		/// <param name="geometryType">Type of the geometry.</param>
		/// <param name="fileName">Name of the file.</param>
		/// <param name="mbr">MBR.</param>
		/// <param name="referenceDataValue">Reference Data Value.</param>
		public ReferenceLayer(DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, MBR mbr,
			ReferenceDataValue referenceDataValue) : base(lastModified, sourceNode, geometryType, fileName, mbr)
		{
			// Set through the property; the raster layer and the name are not set by this
			// constructor.
			ReferenceDataValue = referenceDataValue;
		}
		/// <summary>
        /// constructor which assigns the variables to the instance variables
        /// </summary>
        /// <param name="erid">Identifier of the item.</param>
        /// <param name="lastModified">Last modified date time.</param>
        /// <param name="sourceNode">Source Node.</param>
        /// <param name="geometryType">Type of the geometry.</param>
        /// <param name="fileName">Name of the file.</param>
        /// <param name="mbr">MBR.</param>
        /// <param name="referenceDataValue">Reference Data Value.</param>
        public ReferenceLayer(Guid erid, DateTime lastModified, Guid sourceNode, GeometryType geometryType, string fileName, MBR mbr,
            ReferenceDataValue referenceDataValue) : base(erid, lastModified, sourceNode, geometryType, fileName, mbr)
        {
            ReferenceDataValue = referenceDataValue;
        }
        /// <summary>
        /// This value encapsulates the data that is contained witin the layer. In
        /// most cases it will serve to characterize the quality of the data.
        /// </summary>
        public ReferenceDataValue ReferenceDataValue
        {
            get { return _referenceDataValue; }
            set { _referenceDataValue = value; }
        }
		/// <summary>
		/// This the reference raster layer referenced by the ReferenceDataValue.
		/// </summary>
		public ISpatialRasterLayer ReferenceRasterLayer
		{
			get { return _referenceLayer; }
			set { _referenceLayer = value; }
		}
		/// <summary>
		/// Name of the reference layer
		/// </summary>
		public String Name
		{
			get { return _name; }
			set { _name = value; }
		}
		/// <summary>
		/// stores the data to specified layer
		/// </summary>
		/// <param name="path">path on which data need to be stored</param>
		public void Store(string path)
		{
			DataPlaneDefinition[] dataPlane = new DataPlaneDefinition[1];
			// A single data plane is built from the value description's spatial value and plane
			// ID. Both ReferenceDataValue and ReferenceRasterLayer must be set before Store is
			// called.
			dataPlane[0] = DataPlaneDefinition.CreateDataPlane(ReferenceDataValue.SpatialValue, ReferenceDataValue.DataPlaneID);
			// The folder is created before the export runs, because PreparePath calls PrepareCard.
			RCDSpatialLayerExporter.ExportRasterLayer(PreparePath(path), ReferenceRasterLayer, dataPlane);

		}
		private string PreparePath(string path)
		{
			string directoryName = path;
			// FileName is appended only if the path does not already end with it, so passing a
			// full path a second time does not double the name. For example, a folder named
			// D:\Maps with FileName x becomes D:\Maps\x.
			if (!directoryName.EndsWith(@"\" + FileName))
			{
				directoryName += @"\" + FileName;
			}
			// Only the folder that holds the file is created, not a directory named FileName.
			PrepareCard(Path.GetDirectoryName(directoryName));
			return directoryName;
		}
		private static void PrepareCard(string dirPath)
		{
			// if given directory doesn't exist then create it
			if (!Directory.Exists(dirPath))
			{
				// CreateDirectory also creates any missing parent folders.
				Directory.CreateDirectory(dirPath);
			}
		}
		#region ICustomSerializable Members

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Write order: the element, then the name attribute, then the base item, then the
			// value child. Attributes must be written before any child content.
			xmlWriter.WriteStartElement("ReferenceLayer");
			// The name goes out before the base content so it is written as an attribute on the
			// ReferenceLayer element.
			RcdSerialize.WriteAttribute(xmlWriter, "name", _name);
			base.Serialize(xmlWriter, versionInfo);
			// The value description is written as a child element that DeSerialize looks for by
			// the name ReferenceDataValue.
			_referenceDataValue.Serialize(xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// The name is read from the current element after the base class has run, so the
			// navigator must still be on the ReferenceLayer element at that point.
			base.DeSerialize(xpathNavigator, versionInfo);
			// A missing name attribute gives an empty string, matching the field's default.
			_name = xpathNavigator.GetAttribute("name", string.Empty);

			// Each child is visited; only ReferenceDataValue is handled and other children are
			// skipped.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case "ReferenceDataValue":
						// A fresh instance is created for each matching child, so if there are
						// duplicates the last one wins.
						_referenceDataValue = new ReferenceDataValue();
						_referenceDataValue.DeSerialize(xpathNavigator, versionInfo);
						break;
					}
				} while (xpathNavigator.MoveToNext());
				// The navigator is returned to the ReferenceLayer element so the caller's position
				// is the same as before the call.
				xpathNavigator.MoveToParent();
			}
		}
		#endregion
	}
}

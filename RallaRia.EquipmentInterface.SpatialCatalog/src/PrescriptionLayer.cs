/*
 * A spatial item that pairs a name and a prescription data value with a raster layer. The name and
 * value are written to and read from the catalog XML, and the raster is kept in a separate file.
 * Fill imports the raster from a path built from the base path and FileName. Store and
 * StoreGlobalRx export the raster with one data plane built from the value's SpatialValue and
 * DataPlaneID.
 */
using System;
using System.Xml;
using System.Xml.XPath;
using System.IO;
using RallaRia.Utilities;
using RallaRia.GISGeneral.Interfaces;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// A PrescriptionLayer contains the data of a single layer
	/// i.e. a slm
	/// </summary>
	public class PrescriptionLayer : SpatialItem, ICustomSerializable
	{
		#region ICustomSerializable Members
		private string _name = string.Empty;
		private PrescriptionDataValue _prescriptionDataValue;
		private ISpatialRasterLayer _prescriptionLayer;

		public PrescriptionDataValue PrescriptionDataValue
		{
			get { return _prescriptionDataValue; }
			set { _prescriptionDataValue = value; }
		}

		public string Name
		{
			get { return _name; }
			set { _name = value; }
		}

		public ISpatialRasterLayer PrescriptionRasterLayer
		{
			get { return _prescriptionLayer;}
			set { _prescriptionLayer = value;}
		}
		public PrescriptionLayer()
		{
		}

		public PrescriptionLayer(DateTime lastModified,Guid sourceNode,string name,GeometryType geometryType,
			string fileName, MBR mbr,PrescriptionDataValue prescriptionDataValue):
			base(lastModified,sourceNode,geometryType,fileName,mbr)
		{
			this.Name = name;
			this.PrescriptionDataValue = prescriptionDataValue;
		}

        public PrescriptionLayer(Guid erid, DateTime lastModified, Guid sourceNode, string name, GeometryType geometryType, 
            string fileName, MBR mbr, PrescriptionDataValue prescriptionDataValue) :
            base(erid, lastModified, sourceNode, geometryType, fileName, mbr)
        {
			this.Name = name;
			this.PrescriptionDataValue = prescriptionDataValue;
		}
		
		/// <summary>
		/// The name attribute is written straight after the start tag, ahead of the base item
		/// content and the PrescriptionDataValue child, which must be set or the call fails.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("PrescriptionLayer");
			RcdSerialize.WriteAttribute(xmlWriter, "name", _name);
			base.Serialize(xmlWriter,versionInfo);
			this._prescriptionDataValue.Serialize(xmlWriter,versionInfo);
			xmlWriter.WriteEndElement();
		}

		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// Base fields are read first; the name then comes from the current element, and only a
			// PrescriptionDataValue child is used, with a later one replacing an earlier one.
			base.DeSerialize(xpathNavigator,versionInfo);
			this._name = xpathNavigator.GetAttribute("name",string.Empty);
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case "PrescriptionDataValue":
							this._prescriptionDataValue = new PrescriptionDataValue();
							this._prescriptionDataValue.DeSerialize(xpathNavigator,versionInfo);
							break;
						default :
							break;
					}

				}while(xpathNavigator.MoveToNext());
				// Moves back to the PrescriptionLayer element so the caller's sibling loop can
				// continue.
				xpathNavigator.MoveToParent();
			}
		}

		#endregion

		/// <summary>
		/// Appends a backslash and FileName unless the path already ends with them, then makes sure
		/// the parent directory exists; for example, D:\card with FileName layer1 gives
		/// D:\card\layer1.
		/// </summary>
		private string PreparePath(string path)
		{
			string localPath = path;
			if(!localPath.EndsWith(@"\" + FileName))
			{
				localPath += @"\" + FileName;
			}
			PrepareCard(Path.GetDirectoryName(localPath));
			return localPath;
		}
		/// <summary>
		/// Makes sure the base directory exists, then builds path\filename\FileName, so the file
		/// sits in a subfolder named by filename.
		/// </summary>
		private string PreparePath(string path, string filename)
		{
			string localPath = path;
			PrepareCard(localPath);
			localPath += @"\" + filename + @"\" + FileName;
			return localPath;
		}
		private static void PrepareCard(string dirPath)
		{
			if (!Directory.Exists(dirPath))
			{
				Directory.CreateDirectory(dirPath);
			}
		}
		public void Fill(string path)
		{
			// The importer is given the prepared full path and null as its second argument, and
			// the imported raster replaces any current layer.
			this.PrescriptionRasterLayer = RCDSpatialLayerImporter.ImportRasterLayer(PreparePath(path), null);
		}

		// Memory/Card must be prepared to store data
		public void Store(string path)
		{
			// Export uses a single data plane, so PrescriptionDataValue must be set before Store
			// is called.
			DataPlaneDefinition[] defn = new DataPlaneDefinition[1];
			defn[0] = DataPlaneDefinition.CreateDataPlane(this.PrescriptionDataValue.SpatialValue, this.PrescriptionDataValue.DataPlaneID);
			RCDSpatialLayerExporter.ExportRasterLayer(PreparePath(path),this.PrescriptionRasterLayer,defn);
		}


		/// <summary>
		/// Does the same as Store but writes the raster into the subfolder built by the
		/// two-argument PreparePath.
		/// </summary>
		public void StoreGlobalRx(string path, string filename)
		{
			DataPlaneDefinition[] defn = new DataPlaneDefinition[1];
			defn[0] = DataPlaneDefinition.CreateDataPlane(this.PrescriptionDataValue.SpatialValue, this.PrescriptionDataValue.DataPlaneID);
			RCDSpatialLayerExporter.ExportRasterLayer(PreparePath(path, filename), this.PrescriptionRasterLayer, defn);
		}
	}
}

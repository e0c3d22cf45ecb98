using System;
using System.IO;
using System.Xml;
using System.Collections.Generic;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;


namespace RallaRia.EquipmentInterface.SpatialCatalog
{
	/// <summary>
	/// Flow-direction item whose heading and magnitude values are exported as a point shape layer
	/// and whose column descriptions are written to XML.
	/// </summary>
	public class FlowDirectionMap : SpatialItem
	{
		private ISpatialValueRepresentationNumber _heading		= null;
		private ISpatialValueRepresentationNumber _magnitude		= null;
		private VariableRepresentationColumn _headingColumn		= null;
		private VariableRepresentationColumn _magnitudeColumn	= null;
		private ISpatialShapeLayer _shapeLayer					= null;
		private string _fullPath									= null;

		#region Public properties
		/// <summary>
		/// The compass heading at which water flows across the point. Heading is measured in degrees east from magnetic north. Off-design style issue of the mechanical type magnetic compass [EntityModel:1.02; Vocab:2.02]
		/// </summary>
		public ISpatialValueRepresentationNumber Heading
        {
             get { return _heading; }
             set { _heading = value; }
        }
		/// <summary>
		/// The magnitude of the flow direction at the point. This is NOT field speed, instead it is a normalized value between 0 and 1 that gives a relative flow direction and should be used for display purposes (arrow length) only.
		/// </summary>
		public ISpatialValueRepresentationNumber Magnitude
        {
            get { return _magnitude; }
            set { _magnitude = value; }
        }
		/// <summary>
		/// The variable representation column for magnitude
		/// </summary>
		public VariableRepresentationColumn MagnitudeColumn
		{
			get { return _magnitudeColumn;}
			set { _magnitudeColumn = value;}
		}
		/// <summary>
		/// The variable representation column for heading
		/// </summary>
		public VariableRepresentationColumn HeadingColumn
		{
			get { return _headingColumn;}
			set { _headingColumn = value;}
		}
		public ISpatialShapeLayer ShapeLayer
		{
			get { return _shapeLayer;}
			set { _shapeLayer = value;}
		}

		#endregion
		/// <summary>
		/// This method is internal since it should only be called from SpatialCatalog which manages the MBR and Item in a common tranaction
		/// <!-- OBJECT MODEL LINK: [SpatialCatalog:2.0.1-s.2] -->	
		/// </summary>
		/// <param name="_itemPath"></param>
		internal void Store(string _itemPath)
		{
            //No node field available
            ISpatialValueDouble nodeValues = null;

		    // Magnitude is added before heading, so the exported layer holds their columns in that
		    // order.
		    List<DataPlaneDefinition> dataPlaneDefinitions = new List<DataPlaneDefinition>();

            // Source unit is passed as both source and target, so no unit conversion is requested
            // on export; both columns must be set or this throws.
            DataPlaneDefinitionVariableRepresentation magnitudeDataPlaneDefinition = new DataPlaneDefinitionVariableRepresentation(
                _magnitudeColumn.ColumnId,
                _magnitudeColumn.SourceUnitOfMeasure,
                _magnitudeColumn.SourceUnitOfMeasure,
                _magnitudeColumn.VariableRepresentation
                );
            magnitudeDataPlaneDefinition.SpatialValue = this._magnitude;
            dataPlaneDefinitions.Add(magnitudeDataPlaneDefinition);

            DataPlaneDefinitionVariableRepresentation headingDataPlaneDefinition = new DataPlaneDefinitionVariableRepresentation(
                _headingColumn.ColumnId,
                _headingColumn.SourceUnitOfMeasure,
                _headingColumn.SourceUnitOfMeasure,
                _headingColumn.VariableRepresentation
                );
            headingDataPlaneDefinition.SpatialValue = this._heading;
            dataPlaneDefinitions.Add(headingDataPlaneDefinition);

            RCDSpatialLayerExporter.ExportShapeLayer(
                PreparePath(_itemPath),
                this.ShapeLayer,
                dataPlaneDefinitions.ToArray(),
                RallaRia.GISGeneral.Interfaces.SpatialShapeLayerType.Point,
                false,
                ref nodeValues);
		}

		#region Serialization
		/// <summary>
		/// Wraps the base attributes and MBR in a FlowDirectionMap element, then appends both
		/// column descriptions.
		/// </summary>
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement("FlowDirectionMap");
			base.Serialize(xmlWriter, versionInfo);
			RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "HeadingColumn", this.HeadingColumn);
			RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "MagnitudeColumn", this.MagnitudeColumn);
			xmlWriter.WriteEndElement();
		}
		#endregion


		/// <summary>
		/// Creates the item directory if needed and returns the directory with the file name
		/// appended, unless the path already ends with it.
		/// </summary>
		private string PreparePath(string path)
		{
			_fullPath = path;

			// check if the filename is already appended to the directory name and if not, then append it.
			if (_fullPath.EndsWith("\\" + FileName) == false)
			{
				// If the path is setup as expected to contain all data related to a file, then append the file name to the path.
				_fullPath = _fullPath + "\\" + FileName;
			}

			//if the folder of the file does not exist, create it
			PrepareCard(Path.GetDirectoryName(_fullPath));
			return _fullPath;
		}

		private static void PrepareCard(string dirPath)
		{
			if (!System.IO.Directory.Exists(dirPath))
				System.IO.Directory.CreateDirectory(dirPath);
		}
	}
}

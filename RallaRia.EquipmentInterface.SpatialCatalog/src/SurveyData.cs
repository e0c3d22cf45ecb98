/*
 * Describes one surveyed point set as a SpatialItem whose XML settings name the columns of a point
 * shape file and whose per-point values are loaded from or saved to that file. DeSerialize reads
 * only the column settings and the overall signal type. Fill then uses those settings to import
 * the point layer and attach the elevation, quality, roll, pitch, signal type and date stamp
 * values. Store writes the layer back with a plane for each value that is set. Fill and Store both
 * use PreparePath to build the file path and create its folder.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.XPath;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EquipmentInterface.SpatialCatalog.LayerImportExport;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    public class SurveyData : SpatialItem, ICustomSerializable
    {
        #region Private Members

        /// <summary>
        /// Overall signal type written as dtSignalType; it stays null until it is set,
        /// deserialized, or first read through OverallSingalType, which fills in a default.
        /// </summary>
        private DefinedTypeValue _dtSignalType = null;
        private VariableRepresentationColumn _elevationColumn;
        private DefinedTypeColumn _signaTypeColumn;
        private ISpatialValueByte _elevationQualityValue = null;
        /// <summary>
        /// Quality and date stamp columns are kept as plain names rather than column objects;
        /// Serialize fills in a default name when a value exists but no name was set.
        /// </summary>
        private string _elevationQualityValueColumnName;
        private VariableRepresentationColumn _pitchColumn = null;
        private VariableRepresentationColumn _rollColumn = null;
        private string _dateStampColumnName = null;
        private ISpatialShapeLayer _shapeLayer = null;
        private string _fullPath;
        /// <summary>
        /// Per-point value planes that Fill sets from the imported layer and Store hands to the
        /// exporter; each optional one is null when its plane was not imported.
        /// </summary>
        private ISpatialValueRepresentationNumber _elevationValue;
        private ISpatialValueDefinedType _signalType;
        private ISpatialValueRepresentationNumber _roll;
        private ISpatialValueRepresentationNumber _pitch;
        private ISpatialValueInt32 _dateStamp;

        #endregion

        #region Implementation of ICustomSerialiaze interface

        /// <summary>
        /// Base settings go inside the SurveyData element ahead of the column settings. Any element
        /// whose source is null is left out, so DeSerialize leaves the matching field untouched for
        /// it.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("SurveyData");

            //
            // Base Serialization
            //
            base.Serialize(xmlWriter, versionInfo);

            // Reading OverallSingalType first stores the unknown default in this field, so after
            // any such read this element is always written.
            if (_dtSignalType != null)
            {
                RcdSerialize.WriteDTElement(xmlWriter, "dtSignalType", _dtSignalType
                    , "urn:schemas-rallaria-com:SpatialTypes");
            }

            // The elevation column is written unconditionally, because Fill and Store both build
            // their elevation plane from it.
            RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "ElevationColumn", ElevationColumn);
            //
            // If our signal types are not present then we will not right the column info
            //
            if (SignalTypeColumn != null)
            {
                RcdSerialize.WriteDefinedTypeColumn(xmlWriter, "SignalTypeColumn", SignalTypeColumn);
            }

            // This element depends on the DateStamp value, not on the name: with no value nothing
            // is written, even if a name is set.
            if (DateStamp != null)
            {
                xmlWriter.WriteStartElement("DateStampColumn");
                // The default goes into the field as well as the output, so a later Store also
                // uses TimeStamp as the column name.
                if (_dateStampColumnName == null)
                {
                    _dateStampColumnName = "TimeStamp";
                }

                RcdSerialize.WriteAttribute(xmlWriter, "columnID", _dateStampColumnName);

                xmlWriter.WriteEndElement();
            }

            if (ElevationQualityValue != null)
            {
                xmlWriter.WriteStartElement("ElevationQualityValueColumn");
                // Same pattern as the date stamp: a missing name becomes ElevationQualityValue and
                // is kept in the field for Store.
                if (_elevationQualityValueColumnName == null)
                {
                    _elevationQualityValueColumnName = "ElevationQualityValue";
                }

                RcdSerialize.WriteAttribute(xmlWriter, "columnID", _elevationQualityValueColumnName);

                xmlWriter.WriteEndElement();
            }

            if (PitchColumn != null)
            {
                RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "PitchColumn", PitchColumn);
            }

            if (RollColumn != null)
            {
                RcdSerialize.WriteVariableRepresentationColumn(xmlWriter, "RollColumn", RollColumn);
            }

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Elements are matched by local name, so their order does not matter. Unknown names are
        /// skipped, and a repeated name overwrites the earlier value. Only settings are read here;
        /// the point values come later from Fill.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            //
            // Base DeSerialization
            //
            base.DeSerialize(xpathNavigator, versionInfo);

            // With no child elements, every field keeps whatever value it had.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "dtSignalType":
                            _dtSignalType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                        case "ElevationColumn":
                            _elevationColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
                            break;
                        case "SignalTypeColumn":
                            _signaTypeColumn = RcdSerialize.ReadDefinedTypeColumn(xpathNavigator, versionInfo);
                            break;
                        case "DateStampColumn":
                            // GetAttribute returns an empty string when columnID is missing, and
                            // Fill treats empty the same as null, so no date stamp plane is
                            // imported.
                            _dateStampColumnName = xpathNavigator.GetAttribute("columnID", string.Empty);
                            break;
                        case "ElevationQualityValueColumn":
                            _elevationQualityValueColumnName = xpathNavigator.GetAttribute("columnID", string.Empty);
                            break;
                        case "PitchColumn":
                            _pitchColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
                            break;
                        case "RollColumn":
                            _rollColumn = RcdSerialize.ReadVariableRepresentationColumn(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                // Moves back to the SurveyData element, so the caller continues from the node it
                // passed in.
                xpathNavigator.MoveToParent();
            }
        }
        #endregion

        #region Public Properties

        public VariableRepresentationColumn ElevationColumn
        {
            get { return _elevationColumn; }
            set { _elevationColumn = value; }
        }

        public DefinedTypeColumn SignalTypeColumn
        {
            get { return _signaTypeColumn; }
            set { _signaTypeColumn = value; }
        }

        public ISpatialValueByte ElevationQualityValue
        {
            get { return _elevationQualityValue; }
            set { _elevationQualityValue = value; }
        }

        public string ElevationQualityValueColumnName
        {
            get { return _elevationQualityValueColumnName; }
            set { _elevationQualityValueColumnName = value; }
        }

        public VariableRepresentationColumn PitchColumn
        {
            get { return _pitchColumn; }
            set { _pitchColumn = value; }
        }

        public VariableRepresentationColumn RollColumn
        {
            get { return _rollColumn; }
            set { _rollColumn = value; }
        }

        /// <summary>
        /// Reading this never returns null. On the first read with no value, it looks up the
        /// dtSignalType representation and caches that representation's dtiSignalTypeUnknown member
        /// in the field. The cast throws InvalidCastException if the registered representation is
        /// not a DefinedRepresentation.
        /// </summary>
        public DefinedTypeValue OverallSingalType
        {
            get {
                if (_dtSignalType == null)
                {
                    DefinedRepresentation Rep = (DefinedRepresentation)RepresentationManager.Instance.Representations["dtSignalType"];
                    _dtSignalType = new DefinedTypeValue(Rep, Rep.EnumerationMembers["dtiSignalTypeUnknown"]);
                }
    
                return _dtSignalType; }
            set { _dtSignalType = value; }
        }

        public ISpatialValueRepresentationNumber Elevation
        {
            get { return _elevationValue; }
            set { _elevationValue = value; }
        }

        public ISpatialValueDefinedType SignalType
        {
            get { return _signalType; }
            set { _signalType = value; }
        }

        public ISpatialValueRepresentationNumber Pitch
        {
            get
            {
                return _pitch;
            }
            set
            {
                _pitch = value;
            }
        }

        public ISpatialValueInt32 DateStamp
        {
            get { return _dateStamp; }
            set { _dateStamp = value; }
        }

        public ISpatialValueRepresentationNumber Roll
        {
            get
            {
                return _roll;
            }
            set
            {
                _roll = value;
            }
        }

        public ISpatialShapeLayer ShapeLayer
        {
            get
            {
                return _shapeLayer;
            }

            set
            {
                _shapeLayer = value;
            }
        }

        #endregion

        #region Private Methodds

        /// <summary>
        /// Example: C:\Cards\Job with FileName pts.dat gives C:\Cards\Job\pts.dat, and C:\Cards\Job
        /// is created if it is missing. A path already ending in \pts.dat is kept as is. The result
        /// is also stored in _fullPath.
        /// </summary>
        private string PreparePath(string path)
        {
            _fullPath = path;

            if (!_fullPath.EndsWith(@"\" + FileName))
            {
                _fullPath = _fullPath + @"\" + FileName;
            }

            PrepareCard(System.IO.Path.GetDirectoryName(_fullPath));

            return _fullPath;
        }

        /// <summary>
        /// Creates the folder, along with any missing parent folders, only when it does not exist
        /// yet.
        /// </summary>
        private static void PrepareCard(string dirPath)
        {
            if (!System.IO.Directory.Exists(dirPath))
            {
                System.IO.Directory.CreateDirectory(dirPath);
            }
        }

        #endregion

        #region ShapeDatabase
        /// <summary>
        /// Reads the point file back with the columns named in the settings and attaches their
        /// values, the reverse of Store.
        /// </summary>
        internal void Fill(string itemPath)
        {
            // The importer takes this by reference; its value is not read afterwards.
            ISpatialValueDouble prompt = null;
            List<DataPlaneDefinition> defs = new List<DataPlaneDefinition>();
            // Elevation is always requested first, so _elevationColumn must be set, normally by
            // DeSerialize, before Fill. The source unit of measure is passed in both unit
            // positions.
            DataPlaneDefinition elevation = new DataPlaneDefinitionVariableRepresentation(_elevationColumn.ColumnId, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.VariableRepresentation);
            defs.Add(elevation);
            // Each optional plane is requested only when its setting exists: a non-empty name for
            // quality and date stamp, or a column object for roll, pitch and signal type.
            DataPlaneDefinition quality = String.IsNullOrEmpty(_elevationQualityValueColumnName) ? null : new DataPlaneDefinitionByte(_elevationQualityValueColumnName);
            DataPlaneDefinition roll = (_rollColumn == null) ? null : new DataPlaneDefinitionVariableRepresentation(_rollColumn.ColumnId, _rollColumn.SourceUnitOfMeasure, _rollColumn.SourceUnitOfMeasure, _rollColumn.VariableRepresentation);
            DataPlaneDefinition pitch = (_pitchColumn == null) ? null : new DataPlaneDefinitionVariableRepresentation(_pitchColumn.ColumnId, _pitchColumn.SourceUnitOfMeasure, _pitchColumn.SourceUnitOfMeasure, _pitchColumn.VariableRepresentation);
            DataPlaneDefinition signalType = (_signaTypeColumn == null) ? null : new DataPlaneDefinitionDefinedTypeRepresentation(_signaTypeColumn.ColumnId, _signaTypeColumn.DefinedRepresentation);
            DataPlaneDefinition dateStamp = String.IsNullOrEmpty(_dateStampColumnName) ? null : new DataPlaneDefinitionInt32(_dateStampColumnName);
            // Nulls are dropped, so the array holds elevation followed by the present planes in
            // the fixed order quality, roll, pitch, signal type, date stamp. Store uses the same
            // order.
            foreach (DataPlaneDefinition def in new DataPlaneDefinition[] { quality, roll, pitch, signalType, dateStamp })
            {
                if (def != null)
                {
                    defs.Add(def);
                }
            }

            // The import replaces ShapeLayer with a point layer; PreparePath creates the target
            // folder first if needed.
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(PreparePath(itemPath), defs.ToArray(), SpatialShapeLayerType.Point, false, ref prompt);

            // Values are read back from the same definition objects that went into the array. Each
            // cast expects the plane type built above. A plane that was not requested sets its
            // field to null, which clears any earlier value.
            _elevationValue = (ISpatialValueRepresentationNumber)elevation.SpatialValue;
            _elevationQualityValue = (quality == null) ? null : (ISpatialValueByte)quality.SpatialValue;
            _roll = (roll == null) ? null : (ISpatialValueRepresentationNumber)roll.SpatialValue;
            _pitch = (pitch == null) ? null : (ISpatialValueRepresentationNumber)pitch.SpatialValue;
            _signalType = (signalType == null) ? null : (ISpatialValueDefinedType)signalType.SpatialValue;
            _dateStamp = (dateStamp == null) ? null : (ISpatialValueInt32)dateStamp.SpatialValue;
        }

        /// <summary>
        /// Unlike Fill, each optional plane is included when its value is set, not when its column
        /// setting exists. Each plane takes its column id or name from the matching setting.
        /// </summary>
        internal void Store(string _itemPath)
        {
            ISpatialValueDouble prompt = null;
            DataPlaneDefinition[] dataPlaneDefinitions;

            //
            // Specify the representations that we are going to support on
            // export
            //
            List<DataPlaneDefinition>  newDataPlaneDefinitions = new List<DataPlaneDefinition>();
            // Elevation is always exported, even when _elevationValue is null.
            DataPlaneDefinitionVariableRepresentation elevationDataPlaneDefinition = new DataPlaneDefinitionVariableRepresentation(_elevationColumn.ColumnId, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.SourceUnitOfMeasure, _elevationColumn.VariableRepresentation);
            elevationDataPlaneDefinition.SpatialValue = _elevationValue;
            newDataPlaneDefinitions.Add(elevationDataPlaneDefinition);

            if (ElevationQualityValue != null)
            {
                DataPlaneDefinitionByte elevationQualityDataPlaneDef = new DataPlaneDefinitionByte(_elevationQualityValueColumnName);
                elevationQualityDataPlaneDef.SpatialValue = _elevationQualityValue;
                newDataPlaneDefinitions.Add(elevationQualityDataPlaneDef);
            }

            if (Roll != null)
            {
                DataPlaneDefinitionVariableRepresentation rollDataPlaneDefinition = new DataPlaneDefinitionVariableRepresentation(_rollColumn.ColumnId, _rollColumn.SourceUnitOfMeasure, _rollColumn.SourceUnitOfMeasure, _rollColumn.VariableRepresentation);
                rollDataPlaneDefinition.SpatialValue = _roll;
                newDataPlaneDefinitions.Add(rollDataPlaneDefinition);
            }

            if (Pitch != null)
            {
                DataPlaneDefinitionVariableRepresentation pitchDataPlaneDefinition = new DataPlaneDefinitionVariableRepresentation(_pitchColumn.ColumnId, _pitchColumn.SourceUnitOfMeasure, _pitchColumn.SourceUnitOfMeasure, _pitchColumn.VariableRepresentation);
                pitchDataPlaneDefinition.SpatialValue = _pitch;
                newDataPlaneDefinitions.Add(pitchDataPlaneDefinition);
            }

            if (SignalType != null)
            {
                DataPlaneDefinitionDefinedTypeRepresentation signalTypeDataPlaneDefinition = new DataPlaneDefinitionDefinedTypeRepresentation(_signaTypeColumn.ColumnId, _signaTypeColumn.DefinedRepresentation);
                signalTypeDataPlaneDefinition.SpatialValue = _signalType;
                newDataPlaneDefinitions.Add(signalTypeDataPlaneDefinition);
            }

            // Uses _dateStampColumnName as it stands; an earlier Serialize call may have replaced
            // a null name with TimeStamp.
            if (DateStamp != null)
            {
                DataPlaneDefinitionInt32 dateStampDataPlaneDefinition = new DataPlaneDefinitionInt32(_dateStampColumnName);
                dateStampDataPlaneDefinition.SpatialValue = _dateStamp;
                newDataPlaneDefinitions.Add(dateStampDataPlaneDefinition);
            }

            dataPlaneDefinitions = newDataPlaneDefinitions.ToArray();

            //
            // Export the shapeLayer to the RCD file.
            //
            RCDSpatialLayerExporter.ExportShapeLayer(PreparePath(_itemPath), ShapeLayer, dataPlaneDefinitions
                , SpatialShapeLayerType.Point, false, ref prompt);
        }
        #endregion
    }
}

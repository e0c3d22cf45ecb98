using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.GISGeneral.Interfaces;
using System.ComponentModel;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;
using RallaRia.EIC.SpatialTools.ImportExport.RCD;
using System.IO;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <summary>
    /// Data type for ditch information.
    /// </summary>
    [Serializable()]
    [DesignerCategory("code")]
    [XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [global::System.Xml.Serialization.XmlIncludeAttribute(typeof(DrainDesignType))]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public partial class DitchDataType : ElevationDataType, IDitchData
    {
        #region Backing Fields

        private ISpatialValueRepresentationNumber _elevationSpatialValue;
        private ISpatialValueDefinedType _signalTypeSpatialValue;
        private Guid _ditchTrackDataSetID;
        private Guid _fieldID;

        #endregion

        #region Fields

        /// <summary>
        /// Reference to the parent ditch track.
        /// </summary>
        [XmlAttributeAttribute()]
        public string trackRef;
        #endregion
        #region CTOR
        /// <summary>
        /// c'tor
        /// </summary>
        public DitchDataType()
            : base()
        {
            _ditchTrackDataSetID = Guid.Empty;
        }

        /// <summary>
        /// c'tor
        /// </summary>
        public DitchDataType(string cardPath, Guid id, Guid hostID)
            : base(cardPath, id, hostID)
        {
            this.FileName = GenerateFileName();
        }
        #endregion

        #region IDitchData Members

        /// <summary>
        /// The shape layer from the ditch track referenced by this ditch data.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("Shape Layer")]
        public ISpatialShapeLayer ShapeLayer
        {
            get { return SpatialLayer as ISpatialShapeLayer; }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

        /// <summary>
        /// Column on the Variable Representation that identifies the signal type.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"/>
        [DisplayName("Signal Type Column")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public DefinedTypeColumn SignalTypeColumn
        {
            get
            {
                return ModelUtil.GetAsValueDisp(_SignalTypeColumn);
            }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "SignalTypeColumn");
                ModelUtil.SetAsValue(ref this._SignalTypeColumn, value);

                SignalChange();
            }
        }

        /// <summary>
        /// Column of the Variable Representation that represents the elevation values.
        /// </summary>
        /// <exception cref="System.ArgumentNullException"/>
        [DisplayName("Elevation Column")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.VariableRepresentationColumn ElevationColumn
        {
            get
            {
                return ModelUtil.GetAsValueDisp(_ElevationColumn);
            }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "ElevationColumn");
                ModelUtil.SetAsValue(ref this._ElevationColumn, value);

                SignalChange();
            }
        }

        /// <summary>
        /// ID of the ditch track that this ditch data represents.
        /// </summary>
        /// <exception cref="ArgumentException"/>
        [DisplayName("Ditch Track ID")]
        [XmlIgnore]
        public Guid DitchTrackID
        {
            get
            {
                if (string.IsNullOrEmpty(this.trackRef))
                {
                    return Guid.Empty;
                }

                return new Guid(this.trackRef);
            }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "DitchTrackID");
                this.trackRef = ModelUtil.ToXML(value);
                SignalChange();
            }
        }

        /// <summary>
        /// The ditch track data set that owns this ditch data.
        /// </summary>
        [XmlIgnore]
        [DisplayName("Ditch Track Data Set ID")]
        public Guid DitchTrackDataSetID
        {
            get { return _ditchTrackDataSetID; }
            set
            {
                ModelUtil.AssertParameterNotNull(value, "DitchTrackDataSetID");
                _ditchTrackDataSetID = value;
                SignalChange();
            }
        }

        /// <summary>
        /// The spatial value representation interface for the Elevation column of the spatial item.
        /// </summary>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialValueRepresentationNumber ElevationSpatialValue
        {
            get { return _elevationSpatialValue; }
            set { _elevationSpatialValue = value; }
        }

        /// <summary>
        /// The spatial value representation interface for the SignalType column of the spatial item.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Signal Type")]
        public ISpatialValueDefinedType SignalTypeSpatialValue
        {
            get { return _signalTypeSpatialValue; }
            set
            {
                _signalTypeSpatialValue = value;
            }
        }

        #endregion

        #region IFieldEntity Members

        /// <summary>
        /// ID of the field that owns this entity.
        /// </summary>
        [XmlIgnore]
        [Browsable(false)]
        public virtual Guid FieldID
        {
            get { return _fieldID; }
            set { _fieldID = value; }
        }

        #endregion

        #region Public Methods

        public override void ExportSpatialLayer()
        {
            ISpatialValueDouble dummy = null;

            List<DataPlaneDefinition> dataPlanes = new List<DataPlaneDefinition>();

            DataPlaneDefinition elevationDataPlane = new DataPlaneDefinitionVariableRepresentation(this.ElevationColumn.ColumnId, this.ElevationColumn.SourceUnitOfMeasure, this.ElevationColumn.SourceUnitOfMeasure, this.ElevationColumn.VariableRepresentation);
            elevationDataPlane.SpatialValue = ElevationSpatialValue;
            dataPlanes.Add(elevationDataPlane);

            DataPlaneDefinition signalTypeDataPlane = new DataPlaneDefinitionDefinedTypeRepresentation(this.SignalTypeColumn.ColumnId, this.SignalTypeColumn.DefinedRepresentation);
            signalTypeDataPlane.SpatialValue = SignalTypeSpatialValue;
            dataPlanes.Add(signalTypeDataPlane);

            RCDSpatialLayerExporter.ExportShapeLayer(this.GetSpatialFilePath(), this.ShapeLayer, dataPlanes.ToArray(), SpatialShapeLayerType.Data, false, ref dummy);
        }

        public virtual void SetReferences(ISurfaceWaterManagementStream stream)
        {
            base.SetReferences(stream);

            if (null != stream.Field)
            {
                _fieldID = stream.Field.ID;
            }

            // See if any DitchTrackTypes are stored in the ditch data set
            if (null != ((SpatialCatalog5)(stream))._SpatialItems._DitchTracks)
            {
                _ditchTrackDataSetID = ((SpatialCatalog5)(stream))._SpatialItems._DitchTracks.ID;
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (!base.ValidateReferences(errors))
            {
                return false;
            }

            if (_fieldID == Guid.Empty)
            {
                errors.Add(ModelUtil.ToModelElementName(this.ID.ToString(), "IDitchData", "Missing field ID."));
                return false;
            }

            if (this.DitchTrackID == Guid.Empty)
            {
                errors.Add(ModelUtil.ToModelElementName(this.ID.ToString(), "IDitchData", "Missing ditch track reference."));
                return false;
            }

            if (null == this.ShapeLayer)
            {
                errors.Add(ModelUtil.ToModelElementName(this.ID.ToString(), "IDitchData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }

            return true;
        }
        #endregion

        #region Internal Methods

        protected override string GetSpatialFilePath()
        {
            return Path.Combine(this.CardPath, Path.Combine(ModelUtil.ToXML(this._fieldID, true), this.FileName));
        }

        internal static void Set(DitchDataType toSet, DitchDataType toCopy)
        {
            ElevationDataType.Set(toSet, toCopy);
            toSet._fieldID = toCopy._fieldID;
            toSet._ditchTrackDataSetID = toCopy._ditchTrackDataSetID;
            toSet._signalTypeSpatialValue = toCopy._signalTypeSpatialValue;
            toSet._elevationSpatialValue = toCopy._elevationSpatialValue;
            toSet.trackRef = toCopy.trackRef;
        }

        internal static DitchDataType Convert(IDitchData value)
        {
            DitchDataType result = new DitchDataType();
            Set(result, (DitchDataType)value);
            return result;
        }

        #endregion

        #region Private Methods

        private string GenerateFileName()
        {
            return string.Format("DitchData{0}", ModelUtil.ToXML(this.ID));
        }

        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;
using System.IO;

using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;

using ModelUtil = RallaRia.EIC.ModelsImpl.ModelUtil<RallaRia.EIC.ModelsImpl.RCD.ContourDataType>;

#pragma warning disable 1591
namespace RallaRia.EIC.ModelsImpl.RCD {
    using Ird = RallaRia.EIC.Models.RCD.Spatial.IContourData;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public partial class ContourDataType : SpatialItem, Ird {
        ISpatialValueRepresentationNumber _elevationSpatialValue;

        Guid _fieldID;

        /// <remarks/>
        [XmlElementAttribute("ElevationColumn", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationColumn _ElevationColumn;

		#region Constructors
		public ContourDataType() { }

        public ContourDataType(string cardPath, Guid id, Guid hostID)
            : base(cardPath, id, hostID) {
            FileName = CreateFileName();
            }
        #endregion

		#region GIS Value(s)

        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        [DisplayName("Shape Layer")]
        public ISpatialShapeLayer ShapeLayer {
            get {
                return SpatialLayer as ISpatialShapeLayer;
            }
            set {
                ModelUtil.ValidateNotNull(value, "ShapeLayer");
                SpatialLayer = value;
            }
        }

		#endregion

        #region Value Members

        [XmlIgnore]
        [DisplayName("Elevation Column")]
        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public VariableRepresentationColumn ElevationColumn {
            get
            {
                return ModelUtil.ToInterface(_ElevationColumn);
            }
            set {
                ModelUtil.ValidateNotNull(value, "ElevationColumn");
                ModelUtil.CopyInto(ref _ElevationColumn, value);
                SignalChange();
            }
        }

        [TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public ISpatialValueRepresentationNumber ElevationSpatialValue {
            get { return _elevationSpatialValue; }
            set { _elevationSpatialValue = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        internal Guid FieldID {
            get { return _fieldID; }
            set { _fieldID = value; }
        }
        #endregion

        public override void ExportSpatialLayer() {
            ISpatialValueDouble noData = null;
            List<RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition> planeDefs = new List<RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition>();
            RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionVariableRepresentation planeDef = new RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinitionVariableRepresentation(
                ElevationColumn.ColumnId,
                ElevationColumn.SourceUnitOfMeasure,
                ElevationColumn.SourceUnitOfMeasure,
                ElevationColumn.VariableRepresentation
                ) {
                SpatialValue = ElevationSpatialValue
            };

            planeDefs.Add(planeDef);

            RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerExporter.ExportShapeLayer(GetSpatialFilePath(),
                                                                                                 ShapeLayer,
                                                                                                 planeDefs.ToArray(),
                                                                                                 SpatialShapeLayerType.ContourShapeLayer,
                                                                                                 false,
                                                                                                 out noData);
        }

        public void SetReferences(Models.RCD.Spatial.ISurfaceWaterManagementStream stream) {
            base.SetReferences(stream);
            if (stream.Field != null)
                _fieldID = stream.Field.ID;
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors))
                return false;

            if (_fieldID == Guid.Empty) {
                errors.Add(ModelUtil.ValidationErrorMessage(ID.ToString(), "IContourData", "Missing field ID."));
                return false;
            }

            if (ElevationSpatialValue == null) {
                errors.Add(ModelUtil.ValidationErrorMessage(ID.ToString(), "IContourData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ElevationSpatialValue")));
                return false;
            }

            if (ShapeLayer == null) {
                errors.Add(ModelUtil.ValidationErrorMessage(ID.ToString(), "IContourData", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
                return false;
            }

            return true;
        }        

        protected override string GetSpatialFilePath() {
            return Path.Combine(CardPath,
                                Path.Combine(ModelUtil.GuidToString(_fieldID,
                                                                    true),
                                             FileName));
        }

        #region Helper Methods
        internal static void CopyInto(ContourDataType toSet,
                                      ContourDataType toCopy)
        {
			SpatialItem.Set(toSet, toCopy);

			toSet._fieldID              = toCopy._fieldID;
			toSet._ElevationColumn      = toCopy._ElevationColumn;
            toSet._elevationSpatialValue= toCopy._elevationSpatialValue;
        }

        internal new static ContourDataType CopyInto(Ird source) 
	    {
            ContourDataType Retval = new ContourDataType();
		    CopyInto(Retval, (ContourDataType)source);
		    return Retval;
	    }
		
		string CreateFileName() {
            return String.Format("ContourData{0}", ModelUtil.GuidToString(ID));
        }
   #endregion     
   }
}

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;

using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.Common;
using RallaRia.RepresentationSystem;

using ModelUtil = RallaRia.EIC.ModelsImpl.ModelUtil<RallaRia.EIC.ModelsImpl.RCD.BenchmarkDataType>;

#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.RCD {
    using Ird = RallaRia.EIC.Models.RCD.Spatial.IBenchmarkElevation;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    public class BenchmarkDataType : EntityReplicationNamedStateType, RallaRia.EIC.Models.RCD.Spatial.IBenchmarkElevation {
        const int _elevationRepTag = 74;

        /// <remarks/>
        [XmlElementAttribute("ControlPoint", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public BenchmarkDataTypeControlPoint _ControlPoint;

        /// <remarks/>
        [XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public VariableRepresentationValueType vrElevation;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public System.DateTime recordedDate;

        #region Constructors
        /// <remarks/>
        public BenchmarkDataType() { }

        public BenchmarkDataType(Guid hostID) : base(hostID) { }
		#endregion

		#region Value Members

		/// <remarks/>
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
		[XmlIgnore]
		[DisplayName("Control Point")]
		public IPoint ControlPoint {
			get { return _ControlPoint; }
			set {
                ModelUtil.ValidateNotNull(value, "ControlPoint");
                _ControlPoint = BenchmarkDataTypeControlPoint.CopyInto(value);
                this.SignalChange();
            }
		}

		/// <remarks/>
		[XmlIgnore]
		[TypeConverter(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber Elevation {
			get
            {
                return ModelUtil.ToInterface(vrElevation);
			}
			set {
                ModelUtil.ValidateNotNull(value, "Elevation");
                ModelUtil.ValidateRepDomainId(value, _elevationRepTag, "Elevation");
                ModelUtil.CopyInto(ref vrElevation, value);
                this.SignalChange();
            }
		}
		
		/// <remarks/>
		[XmlIgnore]
		public DateTime RecordedDate {
			get {
                return this.recordedDate;
            }
			set {
                this.recordedDate = value;
                this.SignalChange();
            }
		}
        #endregion
        
        /// <remarks/>
        public override void SetReferences() {
            base.SetReferences();

            this._ControlPoint.SetReferences();
            ModelUtil.SetReferences(vrElevation);
        }

        public override bool ValidateReferences(ICollection<string> errors) {
            if (!base.ValidateReferences(errors)) {
                return false;
            }

            if (this.vrElevation == null) {
                errors.Add(ModelUtil.ValidationErrorMessage("IBenchmarkElevation", string.Format(ModelsImpl.ParamIsNullErrorFmt, "Elevation")));
                return false;
            }

            if (!ModelUtil.ValidateRepId(this.Elevation, _elevationRepTag)) {
                errors.Add(ModelUtil.ValidationErrorMessage("IBenchmarkElevation", string.Format(ModelsImpl.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepId(this.Elevation), ModelUtil.IntToString(_elevationRepTag))));
                return false;
            }

            return true;
        }

        #region Helper methods.
        internal static void CopyInto(BenchmarkDataType toSet,
                                      BenchmarkDataType toCopy)
        {
		    EntityReplicationNamedStateType.Set(toSet, toCopy);

		    toSet._ControlPoint = toCopy._ControlPoint;
		    toSet.recordedDate  = toCopy.recordedDate;
		    toSet.vrElevation   = toCopy.vrElevation;
        }

		internal new static BenchmarkDataType CopyInto(Ird source) 
	    {
            BenchmarkDataType Retval = new BenchmarkDataType();
			CopyInto(Retval, (BenchmarkDataType)source);
			return Retval;
		}
        #endregion
    }
}

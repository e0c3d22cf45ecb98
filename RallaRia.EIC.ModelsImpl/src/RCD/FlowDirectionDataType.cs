using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using System.ComponentModel;

using RallaRia.RepresentationSystem;


#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using Ird = RallaRia.EIC.Models.RCD.Spatial.IFlowDirectionData;
    using ModelUtil = RallaRia.EIC.ModelsImpl.ModelUtil<FlowDirectionDataType>;

    /// <remarks/>
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    public class FlowDirectionDataType : SpatialItem {

		/// <remarks/>
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationColumn _HeadingColumn;

		/// <remarks/>
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public VariableRepresentationColumn _MagnitudeColumn;
		#region Constructors
		public FlowDirectionDataType() { }

		public FlowDirectionDataType(
			string cardPath,
			Models.DisplayInfo displayInfo,
			Guid id,
			Guid hostID,
			VariableRepresentationColumn headingCol,
			Models.RCD.Spatial.IMBR mbr,
			Licensing.LicensedFeatures licensedFeatures)
			: base(cardPath, displayInfo, id, hostID, "TODO!!!", mbr, licensedFeatures) {
			this.HeadingColumn = headingCol;
		}
		#endregion

        #region Value Members

		[XmlIgnore]
		public VariableRepresentationColumn HeadingColumn {
			get
            {
                return ModelUtil.ToInterface(_HeadingColumn);
			}
			set {
                    ModelUtil.ValidateNotNull(value, "HeadingCol");
                    ModelUtil.CopyInto(ref _HeadingColumn, value);
                    this.SignalChange();
			}
		}

		[XmlIgnore]
		public VariableRepresentationColumn MagnitudeColumn {
			get
            {
                return ModelUtil.ToInterface(_MagnitudeColumn);
			}
			set {
                    ModelUtil.CopyInto(ref _MagnitudeColumn, value);
                    this.SignalChange();
			}
		}
		#endregion

		public override void ImportSpatialLayer() {
			throw new NotSupportedException();
		}

		public override void ExportSpatialLayer() {
			throw new NotSupportedException();
		}		

		public override void SetReferences() {
			base.SetReferences();
			throw new NotSupportedException();
		}

		public override bool ValidateReferences(ICollection<string> errors) {
			if (!base.ValidateReferences(errors))
				return false;
			return true;
		}

		protected override string GetSpatialFilePath() {
			throw new Exception("The method or operation is not implemented.");
		}
	}
}

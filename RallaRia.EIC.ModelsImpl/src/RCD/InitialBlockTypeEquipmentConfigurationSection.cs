namespace RallaRia.EIC.ModelsImpl.RCD {
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD.Spatial;
    using RallaRia.EIC.Models.RCD.Enums;
    using RallaRia.RepresentationSystem;
    using RallaRia.UnitSystem;
    using RallaRia.Utilities;
    using RallaRia.EIC.Models.RCD;
    using RallaRia.EIC.Models.RCD.Log;
    using System;
    using System.Xml.Serialization;
    using System.Collections.Generic;
    using RallaRia.EIC.Tools.UI.Converters;
    using RallaRia.EIC.Models.RCD.Util;
    using RallaRia.GISGeneral;
    using RallaRia.GISGeneral.Interfaces;
    using RallaRia.EIC.SpatialTools;
    using RallaRia.EIC.SpatialTools.Dynamics;
    using RallaRia.EIC.SpatialTools.Matching;
    using RallaRia.EIC.Tools.Util;
    using RallaRia.EIC.SpatialTools.Parsers.RCD.Log;
    using RallaRia.EIC.Tools.UI.Design;

    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeEquipmentConfigurationSection : EquipmentReferencePointType, RallaRia.EIC.Models.RCD.Log.ISection {
        private InitialBlockTypeEquipmentConfigurationSection _parent; //NOCT:_parent - allow internal ref
        private List<IMeter> _referredMeters = new List<IMeter>(); //NOCT:_referredMeters - allow internal ref
        private StatusTransitionFilter _statusTransitionFilter; //NOCT:_statusTransitionFilter - allow internal ref
        private VariableNumber _sectionWidth; //NOCT:_sectionWidth - allow internal ref
        
        [XmlElement("RecordingStateElement")]
        public InitialBlockTypeEquipmentConfigurationSectionRecordingStateElement _RecordingStateElement;
        
        [XmlElement()]
        public VariableRepresentationValueType vrSectionWidth;
        
        [XmlAttributeAttribute()]
        public int id;
        
        /// <summary>
        ///ID of this section (unique within an equipment configuration) </summary>
        [XmlIgnore]
        public int ID {
            get {
                return this.id;
            }
            set {
                if ((value < 0)) {
                    throw new System.ArgumentOutOfRangeException("ID");
                }
                this.id = value;
            }
        }
        
        /// <summary>
        ///Element that references the RecordingStateColumn in the log CrossProductTable<br />
        ///Required </summary>
        [DisplayName("Recording State Element")]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public IEquipmentElement RecordingStateElement {
            get {
                return this._RecordingStateElement;
            }
        }
        
        [DisplayName("Recording State")]
        [XmlIgnore]
        public RecordingState RecordingState {
            get {
                if ((this._RecordingStateElement == null)) {
                    return RecordingState.Off;
                }
                if ((this._RecordingStateElement.IsDTColumn == false)) {
                    return RecordingState.Off;
                }
                ISpatialValueDefinedType spatialValueDefinedType = (this._RecordingStateElement.DTSpatialColumn.Value as ISpatialValueDefinedType);
                if ((spatialValueDefinedType == null)) {
                    return RecordingState.Off;
                }
                RallaRia.RepresentationSystem.DefinedTypeValue recordingStateValue = spatialValueDefinedType.Value;
                RallaRia.RepresentationSystem.EnumerationMember recordingStateMember = null;
                if ((recordingStateValue != null)) {
                    recordingStateMember = recordingStateValue.EnumerationMember;
                }
                if ((recordingStateValue == null)) {
                    return RecordingState.Off;
                }
                if ((recordingStateMember == null)) {
                    return RecordingState.Off;
                }
                if ((recordingStateMember.DomainTag != 5003)) {
                    return RecordingState.Off;
                }
                return RecordingState.On;
            }
        }
        
        /// <summary>
        ///Section width</summary>
        [DisplayName("Section Width")]
        [TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber Width {
            get {
                return this._sectionWidth;
            }
        }
        
        /// <summary>
        ///Filter that handles status transitions, corresponding to recording state changes</summary>
        [Browsable(false)]
        [XmlIgnore]
        internal StatusTransitionFilter StatusTransitionFilter {
            get {
                return this._statusTransitionFilter;
            }
            set {
                this._statusTransitionFilter = value;
            }
        }
        
        [DisplayName("Referred Meters")]
        [TypeConverterAttribute(typeof(CollectionConverter<IMeter>))]
        [XmlIgnore]
        public System.Collections.Generic.IList<IMeter> ReferringMeters {
            get {
                return this._referredMeters.AsReadOnly();
            }
        }
        
        [Browsable(false)]
        [XmlIgnore]
        internal InitialBlockTypeEquipmentConfigurationSection Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }
        
        internal void AddReferringMeter(IMeter meter) {
            if ((this._referredMeters.Contains(meter) == false)) {
                this._referredMeters.Add(meter);
            }
        }
        
        internal bool RemoveReferringMeter(IMeter meter) {
            if ((this._referredMeters.Contains(meter) == true)) {
                return this._referredMeters.Remove(meter);
            }
            else {
                return false;
            }
        }
        
        /// <summary>
        ///Get the references to other elements based on their IDs, and validate the references at the same time</summary>
        public override void SetReferences() {
            base.SetReferences();
            if ((this._RecordingStateElement != null)) {
                this._RecordingStateElement.SetReferences();
            }
            this._sectionWidth = ModelUtil.Convert(this.vrSectionWidth);
            // Check if any VRs not in use.
            ModelUtil.CheckVrNotInUse(this.vrInlineOffset);
            ModelUtil.CheckVrNotInUse(this.vrLateralOffset);
            ModelUtil.CheckVrNotInUse(this.vrSectionWidth);
            ModelUtil.CheckVrNotInUse(this.vrVerticalOffset);
        }
        
        /// <summary>
        ///Validate references</summary>
        public override bool ValidateReferences(ICollection<string> errors) {
            if ((base.ValidateReferences(errors) == false)) {
                return false;
            }
            return true;
        }
        
        internal bool CompareTo(InitialBlockTypeEquipmentConfigurationSection rhs, out int points) {
            return InitialBlockTypeEquipmentConfigurationSection.CompareTo(this, rhs, out points);
        }
        
        internal void FillSpatialColumns(LogBlockDefRow logDefinitionRow, InitialBlockTypeLogTaskRegion region, Dictionary<string, ISpatialValue> spatialValues) {
            FillEquipmentSpatialColumn(this._RecordingStateElement, logDefinitionRow, region, SpatialValue(this._parent), spatialValues);
        }
        
        private static bool CompareTo(InitialBlockTypeEquipmentConfigurationSection lhs, InitialBlockTypeEquipmentConfigurationSection rhs, out int points) {
            points = 0;
            if ((EquipmentElement.CompareTo(rhs._RecordingStateElement, lhs._RecordingStateElement) == false)) {
                return false;
            }
            points = (points + 5);
            if ((rhs.ID == lhs.ID)) {
                points = (points + 5);
            }
            INumber rhsHalfWidth = BaseNumber.Divide(rhs.Width, 2.0);
            INumber lhsHalfWidth = BaseNumber.Divide(lhs.Width, 2.0);
            INumber rhsRightEnd = rhs.LateralOffset;
            rhsRightEnd.AddInPlace(rhsHalfWidth);
            INumber lhsLeftEnd = lhs.LateralOffset;
            lhsLeftEnd.SubtractInPlace(lhsHalfWidth);
            if ((NorvaZo.GreaterThanOrEqual(rhsRightEnd, lhsLeftEnd) == false)) {
                return false;
            }
            INumber rhsLeftEnd = rhs.LateralOffset;
            rhsLeftEnd.SubtractInPlace(rhsHalfWidth);
            INumber lhsRightEnd = lhs.LateralOffset;
            lhsRightEnd.AddInPlace(lhsHalfWidth);
            if ((NorvaZo.GreaterThanOrEqual(lhsRightEnd, rhsLeftEnd) == false)) {
                return false;
            }
            if ((NorvaZo.GreaterThanOrEqual(rhsRightEnd, lhsRightEnd) == true)) {
                if ((NorvaZo.GreaterThanOrEqual(rhsLeftEnd, lhsLeftEnd) == true)) {
                    rhsRightEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    lhsRightEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    rhsLeftEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    points = (points + (10 * (int)(((rhsRightEnd.TargetValue - lhsLeftEnd.SourceValue) / (lhsRightEnd.TargetValue - rhsLeftEnd.TargetValue)))));
                }
                else {
                    rhs.Width.TargetUnitOfMeasure = lhs.Width.SourceUnitOfMeasure;
                    points = (points + (10 * (int)((lhs.Width.SourceValue / rhs.Width.TargetValue))));
                }
            }
            else {
                if ((NorvaZo.GreaterThanOrEqual(rhsLeftEnd, lhsLeftEnd) == true)) {
                    rhs.Width.TargetUnitOfMeasure = lhs.Width.SourceUnitOfMeasure;
                    points = (points + (10 * (int)((rhs.Width.TargetValue / lhs.Width.SourceValue))));
                }
                else {
                    rhsRightEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    lhsRightEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    rhsLeftEnd.TargetUnitOfMeasure = lhsLeftEnd.SourceUnitOfMeasure;
                    points = (points + (10 * (int)(((lhsRightEnd.TargetValue - rhsLeftEnd.TargetValue) / (rhsRightEnd.TargetValue - lhsLeftEnd.SourceValue)))));
                }
            }
            return false;
        }
        
        private static void FillEquipmentSpatialColumn(EquipmentElement column, LogBlockDefRow logDefinitionRow, InitialBlockTypeLogTaskRegion region, ISpatialValue spatialValue, Dictionary<string, ISpatialValue> spatialValues) {
            if ((column == null)) {
                return;
            }
            DefinedTypeColumn dtColumn = column.DTColumn;
            LogBlockDefCol blockCol = logDefinitionRow[dtColumn.ColumnId];
            if ((blockCol == null)) {
                return;
            }
            if ((spatialValues.ContainsKey(blockCol.Name) == false)) {
                column.SpatialColumn = new DefinedTypeSpatialColumn(blockCol.Name, dtColumn.RepresentationDomainId);
                ((DefinedTypeSpatialColumn)(column.SpatialColumn)).Value = region.SpatialLayer.AddSpatialValueDefinedType(ModelUtil.ToGISDefinedType(dtColumn), spatialValue);
                spatialValues.Add(blockCol.Name, column.SpatialColumn.Value);
            }
        }
        
        private static ISpatialValue SpatialValue(InitialBlockTypeEquipmentConfigurationSection equipmentReferencePoint) {
            if ((equipmentReferencePoint == null)) {
                return null;
            }

            return SpatialValue(equipmentReferencePoint._RecordingStateElement);
        }
        
        private static ISpatialValue SpatialValue(EquipmentElement element) {
            ISpatialValue retval = null;
            if ((element != null)) {
                retval = element.SpatialColumn.Value;
            }
            return retval;
        }
    }
}

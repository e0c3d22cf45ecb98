namespace RallaRia.EIC.ModelsImpl.RCD {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockTypeEquipmentConfigurationMeter
        : RallaRia.EIC.Models.RCD.Log.IMeter, ITargetStreamProcessor {
        private InitialBlockTypeEquipmentConfigurationMeter _parent;
        private RallaRia.EIC.Models.RCD.Log.ILogOperation _logOperation;
        private System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Log.ISection> _sections = new System.Collections.Generic.List<RallaRia.EIC.Models.RCD.Log.ISection>();
        
        [System.Xml.Serialization.XmlElementAttribute("ControlElement")]
        public InitialBlockTypeEquipmentConfigurationMeterControlElement _ControlElement;
        
        [System.Xml.Serialization.XmlElementAttribute("TargetElement")]
        public InitialBlockTypeEquipmentConfigurationMeterTargetElement _TargetElement;
        
        [System.Xml.Serialization.XmlElementAttribute("MeasuredElement")]
        public InitialBlockTypeEquipmentConfigurationMeterMeasuredElement _MeasuredElement;
        
        [System.Xml.Serialization.XmlElementAttribute("MeteredElement")]
        public InitialBlockTypeEquipmentConfigurationMeterMeteredElement _MeteredElement;
        
        [System.Xml.Serialization.XmlElementAttribute("SectionRef")]
        public InitialBlockTypeEquipmentConfigurationMeterSectionRef[] _SectionRef;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public DefinedTypeRepresentationColumn dtSensorStatus;
        
        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int id;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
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

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Control Element")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Log.IEquipmentElement ControlElement {
            get {
                return this._ControlElement;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Target Element")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Log.IEquipmentElement TargetElement {
            get {
                return this._TargetElement;
            }
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Measured Element")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Log.IMeasuredElement MeasuredElement {
            get {
                return this._MeasuredElement;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Metered Element")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Log.IEquipmentElement MeteredElement {
            get {
                return this._MeteredElement;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.CollectionConverter<RallaRia.EIC.Models.RCD.Log.ISection>))]
        public System.Collections.Generic.IList<RallaRia.EIC.Models.RCD.Log.ISection> Sections {
            get {
                return this._sections.AsReadOnly();
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Sensor Status")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.RepresentationSystem.DefinedTypeColumn SensorStatus {
            get {
                return ModelUtil.b(this.dtSensorStatus);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Has Rates?")]
        public bool HasRates {
            get {
                if (((this._ControlElement != null) 
                            || (this._TargetElement != null) 
                            || (this._MeasuredElement != null))) {
                    return true;
                }
                return (this._MeteredElement != null);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.BrowsableAttribute(false)]
        internal InitialBlockTypeEquipmentConfigurationMeter Parent {
            get {
                return this._parent;
            }
            set {
                this._parent = value;
            }
        }

        public void SetReferences() {
            throw new System.NotSupportedException();
        }
        
        public void SetReferences(System.Collections.Generic.IList<RallaRia.EIC.Models.RCD.Log.ISection> sections) {
            if ((this._SectionRef != null)) {
                InitialBlockTypeEquipmentConfigurationMeterSectionRef[] sectionRefs;
                int index;
                sectionRefs = this._SectionRef;
                for (index = 0; (index < sectionRefs.Length); index = (index + 1)) {
                    InitialBlockTypeEquipmentConfigurationMeterSectionRef sectionRef;
                    sectionRef = sectionRefs[index];
                    foreach (RallaRia.EIC.Models.RCD.Log.ISection section in sections) {
                        if ((sectionRef.idRef == section.ID)) {
                            ((InitialBlockTypeEquipmentConfigurationSection)(section)).AddReferringMeter(this);
                            this._sections.Add(section);
                            break;
                        }
                    }
                }
            }
            if ((this._ControlElement != null)) {
                this._ControlElement.SetReferences();
            }
            if ((this._MeasuredElement != null)) {
                this._MeasuredElement.SetReferences();
            }
            if ((this._MeteredElement != null)) {
                this._MeteredElement.SetReferences();
            }
            if ((this._TargetElement != null)) {
                this._TargetElement.SetReferences();
            }
            ModelUtil.a(this.dtSensorStatus);
        }
        
        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            return true;
        }
        
        internal bool IsMatch(InitialBlockTypeEquipmentConfigurationMeter other, out int score) {
            return Matches(this, other, out score);
        }
        
        internal void AddSpatialValues(RallaRia.EIC.SpatialTools.Parsers.RCD.Log.LogBlockDefRow row, InitialBlockTypeLogTaskRegion region, System.Collections.Generic.Dictionary<string, RallaRia.GISGeneral.Interfaces.ISpatialValue> columns) {
            AddSpatialValue(this._ControlElement, row, region, GetControlValue(this._parent), columns);
            AddSpatialValue(this._MeasuredElement, row, region, GetMeasuredValue(this._parent), columns);
            AddSpatialValue(this._MeteredElement, row, region, GetMeteredValue(this._parent), columns);
            AddSpatialValue(this._TargetElement, row, region, GetTargetValue(this._parent), columns);
        }

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        internal RallaRia.EIC.Models.RCD.Log.ILogOperation LogOperation {
            get {
                return this._logOperation;
            }
            set {
                this._logOperation = value;
            }
        }
        
        private static bool Matches(InitialBlockTypeEquipmentConfigurationMeter meter, InitialBlockTypeEquipmentConfigurationMeter other, out int score) {
            score = 0;
            if ((EquipmentElement.AreEqual(other._ControlElement, meter._ControlElement) == false)) {
                score = 0;
                return false;
            }
            score = (score + 1);
            if ((EquipmentElement.AreEqual(other._MeasuredElement, meter._MeasuredElement) == false)) {
                score = 0;
                return false;
            }
            score = (score + 2);
            if ((EquipmentElement.AreEqual(other._MeteredElement, meter._MeteredElement) == false)) {
                score = 0;
                return false;
            }
            score = (score + 2);
            if ((EquipmentElement.AreEqual(other._TargetElement, meter._TargetElement) == false)) {
                score = 0;
                return false;
            }
            score = (score + 2);
            if ((other.ID == meter.ID)) {
                score = (score + 5);
                return ((score == 12) 
                            == true);
            }
            return ((score == 12) 
                        == true);
        }
        
        private static void AddSpatialValue(EquipmentElement element, RallaRia.EIC.SpatialTools.Parsers.RCD.Log.LogBlockDefRow row, InitialBlockTypeLogTaskRegion region, RallaRia.GISGeneral.Interfaces.ISpatialValue parentValue, System.Collections.Generic.Dictionary<string, RallaRia.GISGeneral.Interfaces.ISpatialValue> columns) {
            RallaRia.EIC.SpatialTools.Parsers.RCD.Log.LogBlockDefCol variable;
            RallaRia.RepresentationSystem.DefinedTypeColumn definedType;
            RallaRia.RepresentationSystem.VariableRepresentationColumn variableRep;
            string colName;
            RallaRia.UnitSystem.UnitOfMeasure uom;
            if ((element != null)) {
                variable = null;
                definedType = null;
                variableRep = null;
                if (element.IsVRColumn) {
                    variableRep = element.VRColumn;
                    variable = row[variableRep.ColumnId];
                    if ((variable == null)) {
                        return;
                    }
                    colName = variable.Name;
                    if (columns.ContainsKey(colName)) {
                        return;
                    }
                    else {
                        uom = ModelUtil.a(variableRep);
                        element.SpatialColumn = new RallaRia.EIC.Models.RCD.Spatial.VariableRepresentationSpatialColumn(colName, variableRep.SourceUnitOfMeasureDomainId, variableRep.RepresentationDomainId);
                        ((RallaRia.EIC.Models.RCD.Spatial.VariableRepresentationSpatialColumn)(element.SpatialColumn)).Value = ((RallaRia.GISGeneral.Interfaces.ISpatialValue)(region.SpatialLayer.AddSpatialValueRepresentationNumber(ModelUtil.b(variableRep), uom, uom, parentValue)));
                    }
                }
                else {
                    definedType = element.DTColumn;
                    variable = row[definedType.ColumnId];
                    if ((variable == null)) {
                        return;
                    }
                    colName = variable.Name;
                    if (columns.ContainsKey(colName)) {
                        return;
                    }
                    else {
                        element.SpatialColumn = new RallaRia.EIC.Models.RCD.Spatial.DefinedTypeSpatialColumn(colName, definedType.RepresentationDomainId);
                        ((RallaRia.EIC.Models.RCD.Spatial.DefinedTypeSpatialColumn)(element.SpatialColumn)).Value = ((RallaRia.GISGeneral.Interfaces.ISpatialValue)(region.SpatialLayer.AddSpatialValueDefinedType(ModelUtil.a(definedType), parentValue)));
                    }
                }
                element.iw();
                columns.Add(variable.Name, element.SpatialColumn.Value);
            }
        }
        
        private static RallaRia.GISGeneral.Interfaces.ISpatialValue GetControlValue(InitialBlockTypeEquipmentConfigurationMeter meter) {
            if ((meter == null)) {
                return null;
            }
            return GetSpatialValue(meter._ControlElement);
        }
        
        private static RallaRia.GISGeneral.Interfaces.ISpatialValue GetMeasuredValue(InitialBlockTypeEquipmentConfigurationMeter meter) {
            if ((meter == null)) {
                return null;
            }
            return GetSpatialValue(meter._MeasuredElement);
        }
        
        private static RallaRia.GISGeneral.Interfaces.ISpatialValue GetMeteredValue(InitialBlockTypeEquipmentConfigurationMeter meter) {
            if ((meter == null)) {
                return null;
            }
            return GetSpatialValue(meter._MeteredElement);
        }
        
        private static RallaRia.GISGeneral.Interfaces.ISpatialValue GetTargetValue(InitialBlockTypeEquipmentConfigurationMeter meter) {
            if ((meter == null)) {
                return null;
            }
            return GetSpatialValue(meter._TargetElement);
        }
        
        private static RallaRia.GISGeneral.Interfaces.ISpatialValue GetSpatialValue(EquipmentElement element) {
            RallaRia.GISGeneral.Interfaces.ISpatialValue value;
            value = null;
            if ((element != null)) {
                value = element.SpatialColumn.Value;
            }
            return value;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public class ImplementAutomationSettingsBoundarySequences
        : RallaRia.EIC.Models.RCD.Setup.IImplementBoundarySequences {
        
        [System.Xml.Serialization.XmlElementAttribute("Headland")]
        public ImplementAutomationSettingsBoundarySequencesHeadland _Headland;
        
        [System.Xml.Serialization.XmlElementAttribute("Passable")]
        public BoundarySequence _Passable;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Headland Sequence")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IBoundarySequence HeadlandSequence {
            get {
                return this._Headland;
            }
            set {
                if ((value == null)) {
                    this._Headland = null;
                    return;
                }
                this._Headland = ImplementAutomationSettingsBoundarySequencesHeadland.Create(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Passable Sequence")]
        [System.ComponentModel.TypeConverterAttribute(typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IBoundarySequence PassableSequence {
            get {
                return this._Passable;
            }
            set {
                if ((value == null)) {
                    this._Passable = null;
                    return;
                }
                this._Passable = BoundarySequence.Create(value);
            }
        }
        
        internal static void Set(ImplementAutomationSettingsBoundarySequences toSet, ImplementAutomationSettingsBoundarySequences toCopy) {
            toSet._Headland = toCopy._Headland;
            toSet._Passable = toCopy._Passable;
        }
        
        internal static ImplementAutomationSettingsBoundarySequences Copy(RallaRia.EIC.Models.RCD.Setup.IImplementBoundarySequences source) {
            ImplementAutomationSettingsBoundarySequences result;
            result = new ImplementAutomationSettingsBoundarySequences();
            ImplementAutomationSettingsBoundarySequences.Set(result, ((ImplementAutomationSettingsBoundarySequences)(source)));
            return result;
        }

        public void SetReferences(RallaRia.EIC.Models.RCD.Setup.ISetup setup) {
            if ((this._Headland != null)) {
                _Headland.SetReferences(setup);
            }
            if ((this._Passable != null)) {
                _Passable.SetReferences(setup);
            }
        }
        
        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors) {
            if ((this._Headland != null)) {
                if ((! _Headland.ValidateReferences(errors))) {
                    return false;
                }
            }
            if ((this._Passable != null)) {
                if ((_Passable.ValidateReferences(errors) == false)) {
                    return false;
                }
            }
            return true;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public abstract class UserDefinedBaseType : EntityReplicationNamedStateType {
        
        protected UserDefinedBaseType(System.Guid id, System.Guid hostID) : 
                base(id, hostID) {
        }
        
        protected UserDefinedBaseType() {
        }
        
        protected static void Set(UserDefinedBaseType toSet, UserDefinedBaseType toCopy) {
            EntityReplicationNamedStateType.Set(toSet, toCopy);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class SetupTypeUserDefinedTypeUserDefinedTypeInstance
        : UserDefinedBaseType, RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance {
        
        public SetupTypeUserDefinedTypeUserDefinedTypeInstance() {
            this.RefID = -1;
        }
        
        public SetupTypeUserDefinedTypeUserDefinedTypeInstance(System.Guid id, System.Guid hostID) : 
                base(id, hostID) {
            this.RefID = -1;
        }

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public int refID;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool refIDSpecified;

        [System.Xml.Serialization.XmlIgnoreAttribute()]
        [System.ComponentModel.DisplayNameAttribute("Reference ID")]
        public int RefID {
            get {
                if ((this.refIDSpecified == false)) {
                    return -1;
                }
                return this.refID;
            }
            set {
                this.refID = value;
                this.refIDSpecified = (value != -1);
                SignalChange();
            }
        }
        
        internal static void Set(SetupTypeUserDefinedTypeUserDefinedTypeInstance toSet, SetupTypeUserDefinedTypeUserDefinedTypeInstance toCopy) {
            UserDefinedBaseType.Set(toSet, toCopy);
            toSet.refID = toCopy.refID;
            toSet.refIDSpecified = toCopy.refIDSpecified;
        }
        
        internal static SetupTypeUserDefinedTypeUserDefinedTypeInstance Copy(RallaRia.EIC.Models.RCD.Setup.IUserDefinedTypeInstance source) {
            SetupTypeUserDefinedTypeUserDefinedTypeInstance result;
            result = new SetupTypeUserDefinedTypeUserDefinedTypeInstance();
            SetupTypeUserDefinedTypeUserDefinedTypeInstance.Set(result, ((SetupTypeUserDefinedTypeUserDefinedTypeInstance)(source)));
            return result;
        }
    }
}

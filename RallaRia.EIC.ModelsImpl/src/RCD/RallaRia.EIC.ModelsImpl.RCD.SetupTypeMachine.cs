using System;
using System.Collections.Generic;
using System.Reflection;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.ModelsRemoter.RCD;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
namespace RallaRia.EIC.ModelsImpl.RCD {
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeMachine : RallaRia.EIC.ModelsImpl.RCD.EquipmentType, IMachine{

        /// <remarks/>
        [XmlElement("MachineDefinition")]
        public MachineDefinition _MachineDefinition;

        [XmlAttribute]
        public string machineTypeRef;

        [XmlAttribute]
        public string machineModelRef;

        private IMachineType _type;

        private IMachineModel _model;

        public SetupTypeMachine()
        {
        }
        public SetupTypeMachine(Guid id, Guid hostID, IMachineType type)
            : base(id, hostID)
        {
            ModelUtil.CheckForNull(type, "type");
            this._type = type;
            this.machineTypeRef = ModelUtil.ToString(type.ID);
        }
        [DisplayName("Serial Number")]
        [XmlIgnore]
        public string SerialNumber
        {
            get
            {
                return serialNumber;
            }
            set
            {
                ModelUtil.CheckForNull(value, "SerialNumber");
                serialNumber = value;
                SignalChange();
            }
        }

        [DisplayName("Machine Type")]
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.IMachineType EquipmentType
        {
            get
            {
                return this._type;
            }
        }

        [DisplayName("Machine Model")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public RallaRia.EIC.Models.RCD.Setup.IMachineModel EquipmentModel
        {
            get
            {
                return _model;
            }
            set
            {
                this._model = value;
                this.machineModelRef = this._model == null ? null : ModelUtil.ToString(this._model.ID);
                SignalChange();
            }
        }

        [DisplayName("Machine Definition")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public RallaRia.EIC.Models.RCD.Setup.IMachineDefinition EquipmentDefinition
        {
            get
            {
                return _MachineDefinition;
            }
            set
            {
                this._MachineDefinition = value == null ? null : MachineDefinition.Copy(value);
                SignalChange();
            }
        }
        internal static void Set(SetupTypeMachine dst, SetupTypeMachine src)
        {
            RallaRia.EIC.ModelsImpl.RCD.EquipmentType.Set(dst, src);
            dst._type = src._type;
            dst._model = src._model;
            dst._MachineDefinition = src._MachineDefinition;
            dst.machineModelRef = src.machineModelRef;
            dst.machineTypeRef = src.machineTypeRef;
        }
        internal static SetupTypeMachine Copy(IMachine src)
        {
            SetupTypeMachine dst = new SetupTypeMachine();
            Set(dst, (SetupTypeMachine)src);
            return dst;
        }
        public override void SetReferences(ISetup setup)
        {
            ModelUtil.CheckForNull(setup, "setup");
            foreach (IMachineType t in setup.MachineTypes)
            {
                if (t.ID == new Guid(this.machineTypeRef))
                {
                    this._type = t;
                    break;
                }
            }
            if ((this.machineModelRef != null))
            {
                foreach (IMachineModel m in setup.MachineModels)
                {
                    if (m.ID == new Guid(this.machineModelRef))
                    {
                        this._model = m;
                        break;
                    }
                }
            }
            if (this._MachineDefinition != null)
            {
                this._MachineDefinition.SetReferences();
            }
        }

        public override bool ValidateReferences(ICollection<string> errors)
        {
            if (this._type == null)
            {
                errors.Add(ModelUtil.MakeErrorString(this.ID.ToString(), "IMachine", "Missing Machine Type"));
                return false;
            }

            if ((this.machineModelRef != null)
                        && (this._model == null))
            {
                errors.Add(ModelUtil.MakeErrorString(this.ID.ToString(), "IMachine", "Missing Machine Model"));
                return false;
            }

            return true;
        }

    }
}

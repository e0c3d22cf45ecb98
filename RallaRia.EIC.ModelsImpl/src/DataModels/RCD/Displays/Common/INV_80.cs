using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Xml.Schema;
using System.Xml.Serialization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.ModelsImpl.Licensing;
using System.ComponentModel;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup", AnonymousType = true)]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeMachineModel : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.IMachineModel
    {
        private const int FnTypeRepTag = 1019;
        private List<DefinedTypeValue> _functionTypes = new List<DefinedTypeValue>();

        [XmlElement("MachineDefinition")]
        public MachineDefinition _MachineDefinition;

        [XmlElement("dtFunctionTypeChoice")]
        public DefinedTypeRepresentationValue[] dtFunctionTypeChoice;

        [XmlAttribute]
        public string machineTypeRef;

        [XmlAttribute]
        public ushort machineModelId;

        private RallaRia.EIC.Models.RCD.Setup.IMachineType _type;

        public SetupTypeMachineModel()
        {
            this.machineModelId = 0;
        }

        public SetupTypeMachineModel(System.Guid id, System.Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            this.machineModelId = 0;
        }

        /// <summary>
        /// Gets or sets the machine definition.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachineDefinition MachineDefinition
        {
            get
            {
                return _MachineDefinition;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [XmlIgnore]
        public int ModelID
        {
            get
            {
                return (int)machineModelId;
            }
            set
            {
                if ((value < 0) || (value > UInt16.MaxValue))
                {
                    throw new System.ArgumentOutOfRangeException("value");
                }
                this.machineModelId = (ushort)value;

                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the MachineType.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachineType MachineType
        {
            get
            {
                return _type;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "MachineType");
                _type = value;
                this.machineTypeRef = ModelUtil.ConvertGuid(value.ID);

                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the function type list.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<DefinedTypeValue>))]
        public IList<DefinedTypeValue> FunctionTypes
        {
            get
            {
                return _functionTypes;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "FunctionTypeChoices");
                SetFunctionTypes(value, true);
                SignalChange();
            }
        }

        /// <summary>
        /// Sets references to other entities.
        /// </summary>
        /// <param name="setup">Referenced entities</param>
        /// <exception cref="ArgumentNullException"><c>setup</c></exception>
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            _type = setup.FindMachineType(new Guid(this.machineTypeRef));

            if (this.dtFunctionTypeChoice != null)
            {
                foreach (DefinedTypeRepresentationValue elem in this.dtFunctionTypeChoice)
                {
                    _functionTypes.Add(ModelUtil.CreateDefinedTypeVal(elem));
                }
            }

            // Not supporting Definitions for now
            _MachineDefinition = null;
        }

        /// <summary>
        /// Validates that all the references are correct.
        /// </summary>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (this.MachineType == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IMachineModel", string.Format(Strings.ParamIsNullErrorFmt, "MachineType")));
            }

            if (_MachineDefinition != null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IMachineModel.MachineDefinition", "The machine model definition is not supported."));
            }

            foreach (DefinedTypeValue item in this.FunctionTypes)
            {
                if (!ModelUtil.RepresentationMatches(item, FnTypeRepTag))
                {
                    errors.Add(ModelUtil.FormValidationError("IMachineModel.FunctionTypes", string.Format(Strings.InvalidRepDomainIdErrorFmt, ModelUtil.GetRepDomainId(item), ModelUtil.GetRepDomainId(FnTypeRepTag))));
                }
            }

            return errors.Count == 0;
        }

        internal static SetupTypeMachineModel Create(RallaRia.EIC.Models.RCD.Setup.IMachineModel entity)
        {
            return (SetupTypeMachineModel)((SetupTypeMachineModel)entity).MemberwiseClone();
        }

        internal void SetFunctionTypes(IList<DefinedTypeValue> functionTypes, bool doValidation)
        {
            _functionTypes = new List<DefinedTypeValue>(functionTypes);
            this.dtFunctionTypeChoice = new DefinedTypeRepresentationValue[functionTypes.Count];

            for (int i = 0; i < functionTypes.Count; i++)
            {
                this.dtFunctionTypeChoice[i] = new DefinedTypeRepresentationValue();
                if (doValidation)
                {
                    ModelUtil.VerifyRepresentation(functionTypes[i], FnTypeRepTag, "FunctionTypeChoices");
                }
                ModelUtil.SetType(ref this.dtFunctionTypeChoice[i], functionTypes[i]);
            }
        }

        internal static bool ContainsOffsets(IMachineModel model)
        {
            return (model.MachineDefinition != null && model.MachineDefinition.MachineSettings != null && model.MachineDefinition.MachineSettings.Offsets != null);
        }

        internal static MachineOffsets GetOffsets(IMachineModel model)
        {
            return (MachineOffsets)model.MachineDefinition.MachineSettings.Offsets;
        }

    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup", AnonymousType = true)]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class SetupTypeImplementModel : EntityReplicationNamedType, RallaRia.EIC.Models.RCD.Setup.IImplementModel
    {
        [XmlElement("ImplementDefinition")]
        public ImplementDefinition _ImplementDefinition;

        [XmlAttribute]
        public string implementTypeRef;

        [XmlAttribute]
        public ushort implementModelId;

        private RallaRia.EIC.Models.RCD.Setup.IImplementType _type;

        public SetupTypeImplementModel()
        {
            this.implementModelId = 0;
        }

        public SetupTypeImplementModel(System.Guid id, System.Guid hostID, RallaRia.EIC.ModelsImpl.Licensing.LicensedFeatures licensedFeatures)
            : base(id, hostID, licensedFeatures)
        {
            this.implementModelId = 0;
        }

        /// <summary>
        /// Gets or sets the implement definition.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementDefinition ImplementDefinition
        {
            get
            {
                return _ImplementDefinition;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        [XmlIgnore]
        public int ModelID
        {
            get
            {
                return (int)implementModelId;
            }
            set
            {
                if ((value < 0) || (value > UInt16.MaxValue))
                {
                    throw new System.ArgumentOutOfRangeException("value");
                }
                this.implementModelId = (ushort)value;

                SignalChange();
            }
        }

        /// <summary>
        /// Gets or sets the ImplementType.
        /// </summary>
        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplementType ImplementType
        {
            get
            {
                return _type;
            }
            set
            {
                ModelUtil.VerifyNotNull(value, "ImplementType");
                _type = value;
                this.implementTypeRef = ModelUtil.ConvertGuid(value.ID);

                SignalChange();
            }
        }

        internal static SetupTypeImplementModel Create(RallaRia.EIC.Models.RCD.Setup.IImplementModel entity)
        {
            return (SetupTypeImplementModel)((SetupTypeImplementModel)entity).MemberwiseClone();
        }

        /// <summary>
        /// Sets references to other entities.
        /// </summary>
        /// <param name="setup">Referenced entities</param>
        /// <exception cref="ArgumentNullException"><c>setup</c></exception>
        public override void SetReferences(ISetup setup)
        {
            base.SetReferences(setup);
            _type = setup.FindImplementType(new Guid(this.implementTypeRef));

            // Not supporting Definitions for now
            _ImplementDefinition = null;
        }
        /// <summary>
        /// Validates that all the references are correct.
        /// </summary>
        public override bool ValidateReferences(ICollection<string> errors)
        {
            base.ValidateReferences(errors);

            if (this.ImplementType == null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IImplementModel", string.Format(Strings.ParamIsNullErrorFmt, "ImplementType")));
            }

            if (_ImplementDefinition != null)
            {
                errors.Add(ModelUtil.FormValidationError(ID.ToString(), "IImplementModel.ImplementDefinition", "The implement model definition is not supported."));
            }

            return errors.Count == 0;
        }

    }

    [GeneratedCode("xsd", "2.0.50727.3038")]
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExport", AnonymousType = true)]
    public class SpatialCatalogSpatialItems
    {
        [XmlElement("ABCurve", Form = XmlSchemaForm.Unqualified)]
        public ABCurveType[] _ABCurve;

        [XmlAttribute]
        public string eridFieldRef;
    }
}

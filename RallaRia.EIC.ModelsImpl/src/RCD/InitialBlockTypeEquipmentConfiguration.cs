#pragma warning disable 1591

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    using RallaRia.EIC.Models.RCD.Log;
    using RallaRia.EIC.Models.RCD.Setup;
    using System;
    using RallaRia.UnitSystem;
    using RallaRia.RepresentationSystem;
    using RallaRia.EIC.ModelsImpl.DataModels;
    using System.Collections.Generic;
    using System.ComponentModel;
    using RallaRia.EIC.Models.RCD;
    using System.Xml.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    [DesignerCategory("code")]
    public class InitialBlockTypeEquipmentConfiguration : IEquipmentConfiguration, ITargetStreamProcessor {
        
        private IImplement _implement;
        
        private IMachine _machine;
        
        private InitialBlockTypeEquipmentConfiguration _parent;

        [System.Xml.Serialization.XmlElementAttribute("Meter")]
        public InitialBlockTypeEquipmentConfigurationMeter[] _Meter;
        
        [System.Xml.Serialization.XmlElementAttribute("Section")]
        public InitialBlockTypeEquipmentConfigurationSection[] _Section;
        
        [System.Xml.Serialization.XmlElementAttribute("Connector")]
        public InitialBlockTypeEquipmentConfigurationConnector[] _Connector;
        
        [System.Xml.Serialization.XmlElementAttribute("NavigationReference")]
        public InitialBlockTypeEquipmentConfigurationNavigationReference[] _NavigationReference;
        
        [System.Xml.Serialization.XmlElementAttribute()]
        public InitialBlockTypeEquipmentConfigurationDtHitchType dtHitchType;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public string equipmentRef;

        [XmlIgnore]
        [DisplayName("Equipment Defined?")]
        public bool IsEquipmentDefined
        {
            get
            {
                return IsImplement || IsMachine;
            }
        }

        [XmlIgnore]
        [DisplayName("Is Implement?")]
        public bool IsImplement
        {
            get
            {
                return _implement != null;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IImplement Implement
        {
            get
            {
                return this._implement;
            }
        }

        [XmlIgnore]
        [DisplayName("Is Machine?")]
        public bool IsMachine
        {
            get
            {
                return _machine != null;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachine Machine
        {
            get
            {
                return this._machine;
            }
        }

        [DisplayName("Hitch Type")]
        [XmlIgnore]
        public DefinedTypeValue HitchType
        {
            get
            {
                return ModelUtil.CreateDefinedTypeVal(this.dtHitchType);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Active Navigation Reference")]
        public INavigationReference ActiveNavigationReference
        {
            get
            {
                return this.FindActiveNavigationReference();
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IMeter>))]
        public IList<IMeter> Meters
        {
            get
            {
                return ModelUtil.CreateList<IMeter>(this._Meter);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<ISection>))]
        public IList<ISection> Sections
        {
            get
            {
                return ModelUtil.CreateList<ISection>(this._Section);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<IConnector>))]
        public IList<IConnector> Connectors
        {
            get
            {
                return ModelUtil.CreateList<IConnector>(this._Connector);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(CollectionConverter<INavigationReference>))]
        [DisplayName("Navigation References")]
        public IList<INavigationReference> NavigationReferences
        {
            get
            {
                return ModelUtil.CreateList<INavigationReference>(this._NavigationReference);
            }
        }
        
        [XmlIgnore]
        [Browsable(false)]
        internal InitialBlockTypeEquipmentConfiguration Parent
        {
            get
            {
                return this._parent;
            }
            set
            {
                this._parent = value;
            }
        }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(ISetup setup, IList<ISection> allSections)
        {
            if (!string.IsNullOrEmpty(this.equipmentRef))
            {
                Guid equipmentID = new Guid(this.equipmentRef);
                foreach (IImplement implement in setup.Implements)
                {
                    if (implement.ID == equipmentID)
                    {
                        this._implement = implement;
                        break;
                    }
                }

                if (!this.IsImplement)
                {
                    foreach (IMachine item in setup.Machines)
                    {
                        if (item.ID == equipmentID)
                        {
                            this._machine = item;
                            break;
                        }
                    }
                }
            }

            if (this._Section != null)
            {
                InitialBlockTypeEquipmentConfigurationSection[] sectioned = this._Section;
                for (int pass = 0; pass < sectioned.Length; ++pass)
                {
                    InitialBlockTypeEquipmentConfigurationSection child = sectioned[pass];
                    child.SetReferences();
                }
            }

            if (this._Meter != null)
            {
                InitialBlockTypeEquipmentConfigurationMeter[] metered = this._Meter;
                for (int pass = 0; pass < metered.Length; ++pass)
                {
                    InitialBlockTypeEquipmentConfigurationMeter child = metered[pass];
                    child.SetReferences(allSections);
                }
            }

            if (this._Connector != null)
            {
                InitialBlockTypeEquipmentConfigurationConnector[] connected = this._Connector;
                for (int pass = 0; pass < connected.Length; ++pass)
                {
                    InitialBlockTypeEquipmentConfigurationConnector child = connected[pass];
                    child.SetReferences();
                }
            }

            if (this._NavigationReference != null)
            {
                InitialBlockTypeEquipmentConfigurationNavigationReference[] navigated = this._NavigationReference;
                for (int pass = 0; pass < navigated.Length; ++pass)
                {
                    InitialBlockTypeEquipmentConfigurationNavigationReference child = navigated[pass];
                    child.SetReferences();
                }
            }

            ModelUtil.ClearNamespace(this.dtHitchType);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }
        
        internal bool EqualsTo(InitialBlockTypeEquipmentConfiguration value, out int error)
        {
            return InitialBlockTypeEquipmentConfiguration.EqualsTo(this, value, out error);
        }
        
        private static bool EqualsTo(InitialBlockTypeEquipmentConfiguration lValue, InitialBlockTypeEquipmentConfiguration rValue, out int error)
        {
            error = 0;
            if (rValue == null)
            {
                return false;
            }

            if (lValue == null)
            {
                return false;
            }

            if (NorvaZo.IsEqual(rValue.HitchType, lValue.HitchType))
            {
                error += 5;
            }

            INavigationReference lActiveNavigationReference = lValue.FindActiveNavigationReference();
            INavigationReference rActiveNavigationReference = rValue.FindActiveNavigationReference();
            if ((rActiveNavigationReference != null) && (lActiveNavigationReference != null))
            {
                error += 5;

                if ((lActiveNavigationReference.DeltaDistanceColumn != null) 
                            && (rActiveNavigationReference.DeltaDistanceColumn != null))
                {
                    if (ModelUtil.AreEqual(rActiveNavigationReference.DeltaDistanceColumn.ColumnId, lActiveNavigationReference.DeltaDistanceColumn.ColumnId, true))
                    {
                        error += 5;
                    }

                    if (ModelUtil.AreEqual(rActiveNavigationReference.DeltaDistanceColumn.RepresentationDomainId, lActiveNavigationReference.DeltaDistanceColumn.RepresentationDomainId, true))
                    {
                        error += 5;
                    }

                    if (ModelUtil.AreEqual(rActiveNavigationReference.DeltaDistanceColumn.SourceUnitOfMeasureDomainId, lActiveNavigationReference.DeltaDistanceColumn.SourceUnitOfMeasureDomainId, true))
                    {
                        error += 2;
                    }
                }
                else if (lActiveNavigationReference.DeltaDistanceColumn == null)
                {
                    error += 5;
                }
            }
            else if (lActiveNavigationReference == null)
            {
                error += 10;
            }

            if (rValue.equipmentRef == lValue.equipmentRef)
            {
                error += 10;
            }
            else if ((lValue.Machine == null) && (lValue.Implement == null))
            {
                error += 5;
            }

            return error == 32;
        }
        
        private INavigationReference FindActiveNavigationReference()
        {
            if (((_NavigationReference == null) 
                        || (_NavigationReference.Length == 0)))
            {
                return null;
            }

            InitialBlockTypeEquipmentConfigurationNavigationReference[] referenced = this._NavigationReference;
            for (int pass = 0; (pass < referenced.Length); pass++)
            {
                InitialBlockTypeEquipmentConfigurationNavigationReference one = referenced[pass];
                if ((one.NavigationType != null) 
                            && (((Representation)one.NavigationType.EnumerationMember).DomainTag == 5141))
                {
                    return one;
                }
            }

            return this._NavigationReference[0];
        }
    }
}
#pragma warning restore 1591

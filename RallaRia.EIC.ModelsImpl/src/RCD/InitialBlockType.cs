using System;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.DataModels.RCD.Xpath;
using RallaRia.EIC.ModelsImpl.DataModels;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:LogFile")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class InitialBlockType : ILogConfigurationBlock, ITargetStreamProcessor
    {
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Setup")]
        public SetupType _Setup;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("EquipmentConfiguration")]
        public InitialBlockTypeEquipmentConfiguration[] _EquipmentConfiguration;
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("LogTaskRegion")]
        public InitialBlockTypeLogTaskRegion _LogTaskRegion;

        private InitialBlockType _parent;

        private VariableNumber _equipmentWidth;

        private INavigationReference _activeNavigationRef;

        /// <remarks/>
        [XmlIgnore]
        [DisplayName("Setup")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public RallaRia.EIC.Models.RCD.Setup.ISetup Setup
        {
            get
            {
                return _Setup;
            }
        }

        [XmlIgnore]
        [DisplayName("Task Region")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ILogTaskRegion TaskRegion
        {
            get
            {
                return _LogTaskRegion;
            }
        }

        [XmlIgnore]
        [DisplayName("Active Navigation Reference")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public INavigationReference ActiveNavigationReference
        {
            get
            {
                return _activeNavigationRef;
            }
        }

        /// <remarks/>
        [XmlIgnore]
        [DisplayName("Equipment Configurations")]
        [TypeConverter(typeof(CollectionConverter<IEquipmentConfiguration>))]
        public IList<IEquipmentConfiguration> EquipmentConfigurations
        {
            get
            {
                return ModelUtil.CreateList<IEquipmentConfiguration>(_EquipmentConfiguration);
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public VariableNumber EquipmentWidth
        {
            get
            {
                return _equipmentWidth;
            }
        }

        [XmlIgnore()]
        [Browsable(false)]
        internal InitialBlockType Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }


        public IMeter GetMeter(int id)
        {
            foreach (InitialBlockTypeEquipmentConfiguration init in _EquipmentConfiguration ?? new InitialBlockTypeEquipmentConfiguration[0])
            {
                if (init._Meter != null)
                {
                    foreach (IMeter meter in init._Meter)
                    {
                        if (meter.ID == id)
                        {
                            return meter;
                        }
                    }
                }
            }
            return null;
        }

        public ISection GetSection(int id)
        {
            foreach (InitialBlockTypeEquipmentConfiguration init in _EquipmentConfiguration ?? new InitialBlockTypeEquipmentConfiguration[0])
            {
                if (init._Section != null)
                {
                    foreach (ISection section in init._Section)
                    {
                        if (section.ID == id)
                        {
                            return section;
                        }
                    }
                }
            }
            return null;
        }

        public IConnector GetConnector(Guid id)
        {
            foreach (InitialBlockTypeEquipmentConfiguration init in _EquipmentConfiguration ?? new InitialBlockTypeEquipmentConfiguration[0])
            {
                if (init._Connector != null)
                {
                    foreach (IConnector connector in init._Connector)
                    {
                        if (connector.ID == id)
                        {
                            return connector;
                        }
                    }
                }
            }
            return null;
        }

        public void SetReferences()
        {
            throw new NotSupportedException();
        }

        public void SetReferences(string cardPath, RallaRia.EIC.Models.CardModelType cardModelType, LogXpathUtil xpathUtil, bool isContractorDocRestricted)
        {
            if (_Setup != null)
            {
                _Setup.SetReferences();
            }
            if (_EquipmentConfiguration != null)
            {
                List<ISection> sections = new List<ISection>();
                foreach (InitialBlockTypeEquipmentConfiguration init in _EquipmentConfiguration)
                {
                    if (init._Section != null)
                    {
                        foreach (ISection section in init._Section)
                        {
                            if (!sections.Contains(section))
                            {
                                sections.Add(section);
                            }
                        }
                    }
                }

                foreach (InitialBlockTypeEquipmentConfiguration init in _EquipmentConfiguration)
                {
                    init.SetReferences(_Setup, sections);
                }
            }

            if (_LogTaskRegion != null)
            {
                _LogTaskRegion.SetReferences(cardPath, cardModelType, xpathUtil, this, isContractorDocRestricted);
            }

            _equipmentWidth = FindEquipmentWidth();

            _activeNavigationRef = FindActiveNavigationRef();
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }


        private INavigationReference FindActiveNavigationRef()
        {
            foreach (IEquipmentConfiguration eq in _EquipmentConfiguration ?? new InitialBlockTypeEquipmentConfiguration[0])
            {
                INavigationReference r = eq.ActiveNavigationReference;
                if (r != null)
                {
                    return r;
                }
            }
            return null;
        }

        private static readonly UnitOfMeasure _ftUOM = UnitSystemManager.Instance.UnitOfMeasures["ft"];

        private VariableNumber FindEquipmentWidth()
        {
            SectionExtent sectionExtent = new SectionExtent();

            if (_LogTaskRegion != null && _LogTaskRegion._Operation != null)
            {
                foreach (ILogOperation operation in _LogTaskRegion._Operation)
                {
                    foreach (IMeter meter in operation.Meters)
                    {
                        foreach (ISection connector in meter.Sections)
                        {
                            sectionExtent.AddSection(connector);
                        }
                    }
                }
            }

            if (sectionExtent.Width != null)
            {
                return new VariableNumber(RepresentationInstanceList.vrEquipmentWidth, sectionExtent.Width);
            }

            return new VariableNumber(RepresentationInstanceList.vrEquipmentWidth, new BaseNumber(0, _ftUOM));
        }
    }
}

using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;

using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common {
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class MachineDefinition : IMachineDefinition, IEntityProcessor {

        #region Fields

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MachineSettings")]
        public MachineSettings _MachineSettings;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("MachineAutomationSettings")]
        public MachineDefinitionMachineAutomationSettings _MachineAutomationSettings;
        
        #endregion

        #region Public

        /// <summary>Automation settings associated with the machine.</summary>
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore()]
        public IMachineAutomationSettings AutomationSettings
        {
            get { return _MachineAutomationSettings; }
            set 
            {
                _MachineAutomationSettings = value == null ? null : MachineDefinitionMachineAutomationSettings.Create(value); 
            }
        }

        /// <summary>Non-automation settings associated with the machine.</summary>
        [XmlIgnore()]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IMachineSettings MachineSettings
        {
            get { return _MachineSettings; }
            set 
            { 
                _MachineSettings = value == null ? null : RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common.MachineSettings.Create(value); 
            }
        }


        #endregion

        #region Internal

        internal static void Set(MachineDefinition toSet, MachineDefinition toCopy)
        {
			toSet._MachineAutomationSettings = toCopy._MachineAutomationSettings;
			toSet.MachineSettings = toCopy.MachineSettings;
        }

        internal static MachineDefinition Create(IMachineDefinition def)
        {
            MachineDefinition newValue = new MachineDefinition();
            Set(newValue, (MachineDefinition)def);
            return newValue;
        }

        #endregion

        #region IEntityProcessor

        public void SetReferences()
        {
            if (_MachineSettings != null)
            {
                _MachineSettings.SetReferences();
            }

            if (_MachineAutomationSettings != null)
            {
                _MachineAutomationSettings.SetReferences();
            }
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            if (_MachineSettings != null && !_MachineSettings.ValidateReferences(errors))
            {
                return false;
            }

            if (_MachineAutomationSettings != null && !_MachineAutomationSettings.ValidateReferences(errors))
            {
                return false;
            }

			return true; 
		}


		#endregion
	}
}

using System;
using System.ComponentModel;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Setup;
using RallaRia.EIC.Tools.UI.Converters;
namespace RallaRia.EIC.ModelsImpl.RCD
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
	[System.SerializableAttribute()]
	[System.Xml.Serialization.XmlTypeAttribute(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
	[System.ComponentModel.DesignerCategory("code")]	  
	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	public class MachineDefinition : IMachineDefinition, ITargetStreamProcessor
	{
    [XmlElement("MachineSettings")]
    public MachineSettings _MachineSettings;

    [XmlElement("MachineAutomationSettings")]
    public MachineDefinitionMachineAutomationSettings _MachineAutomationSettings;

	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[DisplayName("Machine Automation Settings")]
    [XmlIgnore]
    public IMachineAutomationSettings AutomationSettings
    {
        get
        {
            return _MachineAutomationSettings;
        }
        set
        {
            if (value != null)
            {

                _MachineAutomationSettings = MachineDefinitionMachineAutomationSettings.ToSchema(value);
            }
            else
            {

                _MachineAutomationSettings = null;
            }
        }
    }

	[TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
	[DisplayName("Machine Settings")]
    [XmlIgnore]
    public IMachineSettings MachineSettings
    {
        get
        {
            return _MachineSettings;
        }
        set
        {
            if (value != null)
            {

                _MachineSettings = RallaRia.EIC.ModelsImpl.RCD.MachineSettings.ToSchema(value);
            }
            else
            {

                _MachineSettings = null;
            }
        }
    }

		internal static void ToSchema(MachineDefinition _obj, MachineDefinition obj)
		{
    _obj._MachineAutomationSettings = obj._MachineAutomationSettings;
    _obj.MachineSettings = obj.MachineSettings;
		}
		internal static MachineDefinition ToSchema(IMachineDefinition obj)
		{
			MachineDefinition _obj = new MachineDefinition();
			ToSchema(_obj, (MachineDefinition)obj);
			return _obj;
		}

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

        public bool ValidateReferences(System.Collections.Generic.ICollection<string> errors)
        {
            if (_MachineSettings != null)
            {
                if (!_MachineSettings.ValidateReferences(errors))
                {
                    return false;
                }
            }
            if (_MachineAutomationSettings != null)
            {
                if (!_MachineAutomationSettings.ValidateReferences(errors))
                {
                    return false;
                }
            }
            return true;
        }
    }

}

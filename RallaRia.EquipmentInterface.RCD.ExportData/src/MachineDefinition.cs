namespace RallaRia.EquipmentInterface.RCD.ExportData 
{
	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.XPath;

	using RallaRia.Utilities;
	using RallaRia.EquipmentInterface.RCD.Common;

  /// <summary>
  /// The MachineDefinition class contains all the settings required
  /// to describe a machine's basic and automated settings.
  /// A MachineDefinition contains:
  ///  MachineAutomationSettings
  ///  MachineSettings
  /// </summary>
  public class MachineDefinition : ICustomSerializable, IValidate
  {
    #region Properties
    /// <summary>
    /// MachineAutomationSettings provide a place to store all the machines
    /// automation settings.
    /// </summary>
    public MachineAutomationSettings MachineAutomationSettings 
    {
      set 
      {
        // Either settings object may be null; Serialize skips whichever one is missing.
        _machineAutomationSettings = value;
      }
      get 
      {
        return _machineAutomationSettings;
      }
    }
    private MachineAutomationSettings _machineAutomationSettings;

    /// <summary>
    /// The MachineSettings class defines the configuration of service, meter
    /// roller adjustment curves, vehicle automation, the configuration of
    /// variable rate slaving hardware, the configuration of input controls, and the
    /// swath control configuration for a machine with basic and automated
    /// settings.
    /// </summary>
    public MachineSettings MachineSettings
    {
      set
      {
        _machineSettings = value;
      }
      get
      {
        return _machineSettings;
      }
    }
    private MachineSettings _machineSettings;

    /// <summary>
    /// SchemaParent references are included to link a submodel to its parent schema so
    /// objects in the submodel can be accessed without creating dependencies that
    /// would result in "references requiring references" among modules in the RCD Object
    /// Model. SchemaParent properties are nominally null. Only the root object (e.g.
    /// Schema) is allowed to initialize a child's SchemaParent reference. All other
    /// object references are an XPath relative reference from the submodel to the
    /// specifc data item referenced..
    /// </summary>
    public MachineModel SchemaParent 
    {
      get 
      {
        return _schemaParent;
      }
      set 
      {
        // Set by the owning model. This object in turn hands itself to the child settings objects
        // during DeSerialize.
        _schemaParent = value;
      }
    }
    private MachineModel _schemaParent = null;
    #endregion Properties
    #region Constructors
    /// <summary>
    /// Constructor for MachineDefinition class.
    /// </summary>
    public MachineDefinition() :
    base() {}
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor for MachineDefinition class.
    /// </summary>
    /// <param name="machineAutomationSettings"> defines machines automation settings</param>
    /// <param name="machineSettings">defines the configuration of service, meter
    /// roller adjustment curves, vehicle automation, the configuration of
    /// variable rate slaving hardware, the configuration of input controls, and the
    /// swath control configuration for a machine</param>
    private MachineDefinition(
      MachineAutomationSettings machineAutomationSettings,
      MachineSettings machineSettings)
      :
      base()
    {
      // Private constructor, so outside code builds instances through the default constructor and
      // the property setters.
      _machineAutomationSettings = machineAutomationSettings;
      _machineSettings = machineSettings;
     }
    #endregion
    #region Serialization

    /// <summary>
    /// Serialize from the xpath navigator.
    /// </summary>
    /// <param name="xpathNavigator">XpathNavigator representing the file to serialize</param>
    /// <param name="versionInfo">Object representing the versioning for this file</param>
    /// <acronym>DSR</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the DeSerialize method on the ICustomSerializable interface.</item>
    /// <item>Uses the passed in xpath navigator and parses through the xml to
    ///       construct new objects of the required data type. </item>
    /// <item>Uses the passed in VersionInfo object to Determine whether the xml being parsed
    ///       is in the correct format for the MachineDefinition object. If not an error is
    ///       raised.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Call Deserialize on a MachineDefinition object and passes in an XpathNavigator object and a VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_mach_Definition.DeSerialize(l_in_xpathNavigator, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void DeSerialize(
      XPathNavigator xpathNavigator,
      VersionInfo versionInfo)
    {

      // A null navigator leaves the object unchanged instead of throwing.
      if (xpathNavigator != null)
      {
        if (xpathNavigator.MoveToFirstChild())
        {
          do
          {
            switch( xpathNavigator.LocalName)
            {
              case Strings.MachineSettings:
                MachineSettings machineSettings = new MachineSettings();
                // The parent link must be set before the child deserializes, so that the child can
                // resolve references through it while it reads.
                machineSettings.SchemaParent = this;
                machineSettings.DeSerialize(xpathNavigator, versionInfo);
                // The field is assigned only after a successful read, and a repeated element
                // replaces the earlier one.
                _machineSettings = machineSettings;
                break;

              case Strings.MachineAutomationSettings:
                MachineAutomationSettings machineAutomationSettings = new MachineAutomationSettings();
                machineAutomationSettings.SchemaParent = this;
                machineAutomationSettings.DeSerialize(xpathNavigator, versionInfo);
                _machineAutomationSettings = machineAutomationSettings;
                break;
            }
          } while(xpathNavigator.MoveToNext());

          // move back to parent level
          xpathNavigator.MoveToParent();
        }
      }
    }

    /// <summary>
    /// Serialize self to the xml writer.
    /// </summary>
    /// <param name="xmlWriter">XmlWriter used to serialize the file</param>
    /// <param name="versionInfo">Object representing the versioning of this file</param>
    /// <acronym>SRL</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the Serialize method in the ICustomSerializable interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Serializes a MachineDefinition object passes in an XmlWriter object and VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_mach_Definition.Serialize(l_xmlWriter, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      // A null writer writes nothing and raises no error.
      if (xmlWriter != null)
      {

        //start writing our xml
       xmlWriter.WriteStartElement(Strings.MachineDefinition, Strings.SetupURI);

        //serialize the MachineSettings
        if (_machineSettings != null)
        {
          // MachineSettings is written before MachineAutomationSettings, whatever order they had
          // in the input.
          _machineSettings.Serialize(xmlWriter, versionInfo);
        }

        //serialize the MachineAutomationSettings
        if (_machineAutomationSettings != null)
        {
          _machineAutomationSettings.Serialize(xmlWriter, versionInfo);
        }

        //End the document
        xmlWriter.WriteEndElement();
      }
    }
    #endregion
                
    #region Validate
    /// <summary>
    /// validate this object. Returns an arrayList if there are validation messages
    /// </summary>
    /// <returns>arraylist of validation messages if there are validation issues.</returns>
    /// <acronym>VLD</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the Validate method on the IValidate interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Call the Validate method on the MachineDefinition class to validate whether it is valid or not.</I></B></highlight>
    /// <code>
    /// l_mach_Definition.Validate();
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public ArrayList Validate() 
    {
      // Returns null, and the overload below adds nothing, so a MachineDefinition never yields
      // validation messages, even for its children.
      return null;
    }
    /// <summary>
    /// validate this object and add to existing validation list..
    /// </summary>
    /// <param name="validationMessages">messages to update</param>
    /// <acronym>VLD</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the Validate method on the IValidate interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Calls Validate on a MachineDefinition object and passes in an ArrayList for the validationMessages object.</I></B></highlight>
    /// <code>
    /// l_mach_Definition.Validate(new ArrayList());
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Validate(ArrayList validationMessages)
    {
    }
    #endregion
  }
}

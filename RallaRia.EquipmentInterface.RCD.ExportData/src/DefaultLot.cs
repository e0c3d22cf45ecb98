namespace RallaRia.EquipmentInterface.RCD.ExportData
{

  using System;
  using System.Xml;
  using System.Xml.XPath;
  using System.Collections;

  using RallaRia.Utilities;
  using RallaRia.EquipmentInterface.RCD.Common;


  /// <summary>
  /// Stores the seed weight to use when applying
  /// product lot.
  /// </summary>
  [ Serializable ]
  public class DefaultLot : ICustomSerializable, IValidate
  {
    private SeedWeight _seedWeight;
    /// <summary>
    /// An object containing a value and measure definition of
    /// a seed weight
    /// </summary>
    public SeedWeight SeedWeight
    {
      get
      {
        return _seedWeight;
      }
      set
      {
        _seedWeight = value;
      }
    }

    /// <summary>
    /// Guid.Empty marks an unset lot reference; the setter refuses to assign an empty GUID. Id is
    /// neither written nor read by the serialization below.
    /// </summary>
    private Guid _id = Guid.Empty;
    /// <summary>
    /// ID is the reference back to the lot object. We are storing 
    /// the lot's GUID here.
    /// </summary>
    public Guid Id
    {
      get
      {
        return _id;
      }
      set
      {
        ParamUtils.AuditGuidEmpty(Strings.Id, value);
        _id = value;
      }
    }

    /// <summary>
    /// Constructor for DefaultLot
    /// </summary>
    public DefaultLot():
      base()
    {
      //set defaults
      SeedWeight = new SeedWeight();
    }

    #region Constructor DefaultLot(SeedWeight seedWeight) 
    /// <summary>
    /// Constructor for DefaultLot. This constructor takes in
    /// the seedWeight parameter.
    /// </summary>
    /// <param name="seedWeight">Object containing a value and measure
    /// definition of the seed weight</param>
    public DefaultLot(SeedWeight seedWeight):
      base()
    {
      // Unlike the default constructor, this one accepts null for the seed weight.
      SeedWeight = seedWeight;
    }
    #endregion

    #region Serialization

    /// <summary>
    /// Serializes self to the xml writer.
    /// </summary>
    /// <param name="xmlWriter">Xml writer to use</param>
    /// <param name="versionInfo">Representation of the file version</param>
    /// <acronym>SRL</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the Serialize method on the ICustomSerializable interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Serialize a DefaultLot object pasing in an XmlWriter and a VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_defaultLot.Serialize(l_xmlWriter, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      // An object that fails validation is skipped entirely: no DefaultLot element is written and
      // no error is raised, so the caller cannot tell it was left out.
      ArrayList validationMessages = Validate();
      if (validationMessages.Count == 0 && !object.Equals(_seedWeight, null))
      {   
        // A null seed weight passes Validate (it is not checked), so it is skipped here in the
        // same way as an object that fails validation.
        xmlWriter.WriteStartElement(Strings.DefaultLot, 
          Strings.SetupURI);
			
        //Seedweight is required
        _seedWeight.Serialize(xmlWriter, versionInfo);
          
        xmlWriter.WriteEndElement();
      }
    }

    /// <summary>
    /// Serializes from the xpath navigator.
    /// </summary>
    /// <param name="xpathNavigator">XpathNavigator representing the file to serialize from</param>
    /// <param name="versionInfo">Representation of the file version</param>
    /// <acronym>DSR</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the Serialize method on the ICustomSerializable interface.</item>
    /// <item>Uses the passed in xpath navigator and parses through the xml to
    ///       construct new objects of type DefaultLot. </item>
    /// <item>Uses the passed in VersionInfo object to Determine whether the xml being parsed
    ///       is in the correct format for the DefaultLot object. If not an error is
    ///       raised.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Calls DeSerialize on the DefaultLot object passing in an XPathNavigator object and a VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_defaultLot.DeSerialize(l_xpath, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      if (xpathNavigator.MoveToFirstChild())
      {
        do
        {
          switch( xpathNavigator.LocalName)
          {
            case Strings.SeedWeight:
              // A fresh SeedWeight replaces the default one created by the constructor; if the
              // element is absent, that default is kept.
              _seedWeight = new SeedWeight();
              _seedWeight.DeSerialize(xpathNavigator, versionInfo);
              break;
          }
        } while(xpathNavigator.MoveToNext());

        // move back to parent level
        xpathNavigator.MoveToParent();
      }
    }

    #endregion

    #region Validate

    ///<summary>
    ///Checks to see if required fields are populated.
    ///</summary>
    /// <returns>An array of issues found with the data, should the object not be valid</returns>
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
    /// <highlight><B><I>Sample Code - Call the Validate method on the DefaultLot object to ensure it is valid.</I></B></highlight>
    /// <code>
    /// l_defaultLot.Validate();
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public ArrayList Validate()
    {
      ArrayList validationMessages = new ArrayList();

      // A null seed weight produces no messages; only the contents of an existing seed weight are
      // validated.
      if (!object.Equals(_seedWeight, null))
      {
        _seedWeight.Validate(validationMessages);
      }
        
      return validationMessages;
    }

    /// <summary>
    /// Checks to see if required fields are populated.  Appends the validation to the 
    /// existing validationMessages passed in.
    /// </summary>
    /// <param name="validationMessages">An existing validation message arrayList to add
    /// the validation to</param>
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
    /// <highlight><B><I>Sample Code - Call the Validate method on the DefaultLot object to ensure it is valid.</I></B></highlight>
    /// <code>
    /// l_defaultLot.Validate(new ArrayList());
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Validate(ArrayList validationMessages)
    {
      // The parameterless Validate always returns a list, so AddRange never receives null.
      validationMessages.AddRange(Validate());
    }
    #endregion
  }
}

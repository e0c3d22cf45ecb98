using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;

using RallaRia.Utilities;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EquipmentInterface.RCD.Common
{
	/// <summary>
	/// Summary description for LocalEntity.
	/// </summary>
  [Serializable]
  public class LocalEntity : MarshalByRefObject, ICustomSerializable, IValidate 
  {
    //- data members
    // ==================================================
    private int _id = -1; // set the id to -1, so we know that is had not been initialized
    // ==================================================
        
    //- contructors
    // ==================================================
    public LocalEntity()
    {
      // empty constructor for serialization
    }

    public LocalEntity(int id)
    {
      // Any int is accepted here, including -1, which Validate treats as not set.
      Id = id;
    }
    // ==================================================
        
        
    //- properties
    // ==================================================
    public int Id
    {
      get 
      {
        return _id;
      }

      set
      {
        _id = value;
      }
    }
    // ==================================================
        
        
    //- member functions
    // ==================================================
    /// <summary>
    /// Serialize this object and write it to an xml fragment that complies with the xml schema definition 
    /// for the 'LocalEntity' type.
    /// </summary>
    /// <param name="xmlWriter">Where to write the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      // The id is always written, even -1 when it was never set, because its text is never empty.
      RcdSerialize.WriteAttribute(xmlWriter, "id", _id.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    /// <summary>
    /// DeSerialize this object with the contents of the xml fragment that complies with the xml schema definition 
    /// for the 'LocalEntity' type.
    /// </summary>
    /// <param name="xpathNavigator">Where to read the XML.</param>
    /// <param name="versionInfo">The RCD version of this object.</param>
    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      // XmlConvert.ToInt32 throws on an absent attribute, because that gives string.Empty, and on
      // values outside the int range.
      _id = System.Xml.XmlConvert.ToInt32(xpathNavigator.GetAttribute("id", string.Empty));
    }

    //-----------------------------------------------------------
    /// <summary>
    /// verifies that this object is valid.
    /// </summary>
    /// <returns>An ArrayList of ValidationMessages; which if empty, means it is a valid object.</returns>
    public ArrayList Validate()
    {
      ArrayList messageList = new ArrayList();

      string objectType = GetType().Name;
      string assemblyType = GetType().AssemblyQualifiedName;

      // -1 is the value an Id keeps when it was never assigned, so it is reported as a missing id;
      // an explicitly assigned -1 is indistinguishable from that.
      if (object.Equals(_id, -1)) 
      {
        messageList.Add(new ValidationMessage(Severity.Fatal, objectType, assemblyType, Strings.IDRequiredBySchema));
      }

      return messageList;
    }

    /// <summary>
    /// verifies that this object is valid and adds the reason whey it is not valid to an ArrayList of ValidationMessages.
    /// </summary>
    /// <param name="validationMessages">An ArrayList of ValidationMessages (object messages); which if empty, means it is a valid object.</param>
    public void Validate(ArrayList validationMessages)
    {
      validationMessages.AddRange(Validate());
    }
  }
}

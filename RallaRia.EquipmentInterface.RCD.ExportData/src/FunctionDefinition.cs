/*
 * Holds the five optional parts of a function definition (type, action, value, activation distance
 * and activation time) and moves them between XML and object form. DeSerialize walks the child
 * elements of the node the navigator is on and fills each field from the element whose local name
 * matches, using the shared RcdSerialize readers. Serialize writes a FunctionDefinition element in
 * the setup namespace and emits only the fields that are set, so a null field read in stays absent
 * when written out. The public properties get and set the fields directly, with no checks.
 */
using System.Xml;
using System.Collections;
using System.Xml.XPath;


using RallaRia.Exceptions;
using RallaRia.Utilities;
using RallaRia.RepresentationSystem;
using RallaRia.EquipmentInterface.RCD.Common;




namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  /// <summary>Provides a description of the motion or other behaviors that the 
  /// Application is triggering, and how it varies. </summary>
  public class FunctionDefinition : ICustomSerializable, IValidate
  {
    //----------------------------------------------------------------------------
    //--
    //--                          Constructors & Deconstructor
    //--
    //----------------------------------------------------------------------------
    public FunctionDefinition()
    {
    }

    /// <summary>
    /// Assigns each argument to its field as given; null arguments leave that part unset and it
    /// will be skipped on Serialize.
    /// </summary>
    private FunctionDefinition(
      DefinedTypeValue       functionType, 
      DefinedTypeValue       functionAction, 
      VariableNumber         functionValue, 
      VariableNumber         functionActivationDistance,
      VariableNumber         functionActivationTime)
    {
      _functionType               = functionType;
      _functionAction             = functionAction;
      _functionValue              = functionValue;
      _functionActivationDistance = functionActivationDistance;
      _functionActivationTime     = functionActivationTime;
    }

    #region ICustomSerializable Members
    /// <summary>
    /// Expects the navigator to sit on the FunctionDefinition element itself; fields with no
    /// matching child keep whatever value they had before the call.
    /// </summary>
    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      // With no child elements nothing is read and the navigator is not moved, so the caller's
      // position is unchanged in both paths.
      if(xpathNavigator.MoveToFirstChild())
      {
        do
        {
          // Only the local name is compared, so the element's namespace is not checked; child
          // names not listed here are passed over, and a repeated name overwrites the earlier
          // value.
          switch(xpathNavigator.LocalName)
          {
            case "dtFunctionType":
              _functionType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
              break;

            case "dtFunctionAction":
              _functionAction = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
              break;

            case "vrFunctionValue":
              _functionValue = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;

            case "vrFunctionActivationDistance":
              _functionActivationDistance = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;

            case "vrFunctionActivationTime":
              _functionActivationTime = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
          }
        }while(xpathNavigator.MoveToNext());

        // Returns the navigator to the element it was given, so a caller that keeps walking
        // siblings after this call continues from the right node.
        xpathNavigator.MoveToParent();
      }
    }

    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      // Children are always written in this fixed order (type, action, value, distance, time),
      // whatever order they were read in.
      xmlWriter.WriteStartElement("FunctionDefinition", "urn:schemas-rallaria-com:RCD:Setup");

      // The cast to object makes this a reference null test, so any == operator defined on the
      // field's type is not called.
      if((object)_functionType != null)
        RcdSerialize.WriteDTElement(xmlWriter, "dtFunctionType", _functionType);

      if((object)_functionAction != null)
        RcdSerialize.WriteDTElement(xmlWriter, "dtFunctionAction", _functionAction);

      if((object)_functionValue != null)
        RcdSerialize.WriteVRElement(xmlWriter, "vrFunctionValue", _functionValue);

      if((object)_functionActivationDistance != null)
        RcdSerialize.WriteVRElement(xmlWriter, "vrFunctionActivationDistance", _functionActivationDistance);

      if((object)_functionActivationTime != null)
        RcdSerialize.WriteVRElement(xmlWriter, "vrFunctionActivationTime", _functionActivationTime);

      xmlWriter.WriteEndElement();
    }
    #endregion

    #region IValidate Members
    ArrayList IValidate.Validate()
    {
      return null;
    }

    void IValidate.Validate(ArrayList validationMessages)
    {
      return;
    }
    #endregion

    /// <summary>The primary action being triggered by the Application.</summary>
    public DefinedTypeValue FunctionAction
    {
      get {return _functionAction;}
      set {_functionAction = value;}
    }

    /// <summary>Distance over which the Application triggers an action. </summary>
    public VariableNumber FunctionActivationDistance
    {
      get {return _functionActivationDistance;}
      set {_functionActivationDistance = value;}
    }

    /// <summary>Time over which the Application triggers an action. </summary>
    public VariableNumber FunctionActivationTime
    {
      get {return _functionActivationTime;}
      set {_functionActivationTime = value;}
    }


    /// <summary>Application function being triggered by the Application.</summary>
    public DefinedTypeValue FunctionType
    {
      get {return _functionType;}
      set {_functionType = value;}
    }

    /// <summary>Value forwarded to the ECU from the Application as a setpoint.</summary>
    public VariableNumber FunctionValue
    {
      get {return _functionValue;}
      set {_functionValue = value;}
    }
    //----------------------------------------------------------------------------
    //--
    //--                          Member Variables
    //--
    //----------------------------------------------------------------------------
    DefinedTypeValue _functionAction;
    VariableNumber   _functionActivationDistance;
    VariableNumber   _functionActivationTime;
    DefinedTypeValue _functionType;
    VariableNumber   _functionValue;
  }
}

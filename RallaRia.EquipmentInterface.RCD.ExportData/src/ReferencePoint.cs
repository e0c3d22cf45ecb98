namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	using System.Xml;
	using System.Xml.XPath;
	using System.Collections;

	using RallaRia.Utilities;
	using RallaRia.EquipmentInterface.RCD.Common;
	using RallaRia.RepresentationSystem;

	/// <summary>
	/// Holds the inline, lateral and vertical receiver offsets of a reference point.
	/// </summary>
	public class ReferencePoint : 
    IValidate, ICustomSerializable
	{

    /// <summary>
    /// All three offsets may be null. Serialize writes the lateral and inline offsets in every case
    /// and the vertical one only when it is set.
    /// </summary>
    private VariableNumber _inlineOffset;

		public VariableNumber InlineOffset
		{
			get
			{
				return _inlineOffset;
			}
			set
			{
				_inlineOffset = value;
			}
		}
    private VariableNumber _lateralOffset;

		public VariableNumber LateralOffset
		{
			get
			{
				return _lateralOffset;
			}
			set
			{
				_lateralOffset = value;
			}
		}

    private VariableNumber _implementVerticalReceiverToCuttingEdgeOffset;

    public VariableNumber ImplementVerticalReceiverToCuttingEdgeOffset
		{
			get
			{
				return _implementVerticalReceiverToCuttingEdgeOffset;
			}
			set
			{
				_implementVerticalReceiverToCuttingEdgeOffset = value;
			}
		}

    /// <summary>
    /// Constructor
    /// </summary>
		public ReferencePoint() : base()
    {
    }

    /// <summary>
    /// Constructor with all properties included
    /// </summary>
    public ReferencePoint(VariableNumber inlineOffset, VariableNumber lateralOffset)
      : base()
    {
      // The vertical cutting-edge offset stays null with this constructor, so it is left out of
      // the output.
      _inlineOffset = inlineOffset;
      _lateralOffset = lateralOffset;
    }

    /// <summary>
    /// Constructor with all properties included
    /// </summary>
    public ReferencePoint(
                          VariableNumber inlineOffset, 
                          VariableNumber lateralOffset, 
                          VariableNumber implementVerticalReceiverToCuttingEdgeOffset)
      : base()
    {
      _inlineOffset = inlineOffset;
      _lateralOffset = lateralOffset;
      _implementVerticalReceiverToCuttingEdgeOffset = implementVerticalReceiverToCuttingEdgeOffset;
    }
    #region Serialize

		/// <summary>
		/// Reads an Xml Document using the passed XPathNavigator and builds the proper objects from 
		/// the Xml.
		/// </summary>
		/// <acronym>DSR</acronym>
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
		/// <highlight><B><I>Sample Code - DeSerializes an varNumber object containing an XPathNavigator object and a VersionInfo object.</I></B></highlight>
		/// <code>
		/// l_varNbr.Deserialize(l_in_xpathNavigator, l_ver);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{

			// Children are matched by local name in any order; unknown elements are ignored, and
			// when a name repeats, the last occurrence wins.
			if (xpathNavigator.MoveToFirstChild())
			{

				do 
				{
					switch( xpathNavigator.LocalName)
					{

						case Strings.VrLateralOffset:
							_lateralOffset = RcdSerialize.ReadVRElement(
								xpathNavigator, versionInfo);

							break;
						case Strings.VrInlineOffset:
							_inlineOffset = RcdSerialize.ReadVRElement(
								xpathNavigator, versionInfo);
							break;

            // This element name is a literal rather than a Strings constant and must match the one
            // used in Serialize.
            case "vrImplementVerticalReceiverToCuttingEdgeOffset":
              _implementVerticalReceiverToCuttingEdgeOffset = RcdSerialize.ReadVRElement(
                xpathNavigator, versionInfo);
              break;
            default:
              break;
          }
				} while(xpathNavigator.MoveToNext());

				// move back to parent level
				xpathNavigator.MoveToParent();
			}

		}

		/// <summary>
		/// Serializes this object with the aid of the XmlTextWriter.
		/// </summary>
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
		/// <highlight><B><I>Sample Code - Serialize a varNumber object passing a XmlWriter and VersionInfo object.</I></B></highlight>
		/// <code>
		/// l_varNbr.Serialize(l_xmlWriter, l_ver);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{

      // The lateral offset is written before the inline offset, whatever order the properties are
      // declared in.
      RcdSerialize.WriteVRElement(xmlWriter, Strings.VrLateralOffset, _lateralOffset);
      RcdSerialize.WriteVRElement(xmlWriter, Strings.VrInlineOffset, _inlineOffset);
      if (_implementVerticalReceiverToCuttingEdgeOffset != null)
      {
      // The optional offset is written only when it is present, so a reference point that never
      // had one round-trips without an empty element.
      RcdSerialize.WriteVRElement(xmlWriter, "vrImplementVerticalReceiverToCuttingEdgeOffset", _implementVerticalReceiverToCuttingEdgeOffset);
      }

		}
		#endregion

		#region Validate

		/// <summary>
		/// Checks to see if required fields are populated.  Returns an arrayList of
		///	validation messages should the object not be valid.
		/// </summary>
		/// <returns>arrayList of validation messages should the object not be valid</returns>
		/// <acronym>VLD</acronym>
		/// <!--<remarks>
		/// <para>
		/// <highlight><B><I>Integration Information</I></B></highlight>
		/// <list type="bullet">
		/// <item>Overrides the Validate method in the IValidate interface.</item>
		/// </list>
		/// </para>
		/// -->
		/// <!--<example>
		/// <para>
		/// <highlight><B><I>Sample Code - Call the validate method to validate the ReferencePoint class.</I></B></highlight>
		/// <code>
		/// l_varNbr.Validate();
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public ArrayList Validate()
		{
			// Returns null rather than an empty list, so no offset is checked by this method.
			return null;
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
    /// <item>Overrides the Validate method in the IValidate interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Call the Validate method on the ReferencePoint class.</I></B></highlight>
    /// <code>
    /// l_varNbr.Validate(new ArrayList());
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Validate(ArrayList validationMessages)
    {
      // The parameterless Validate returns null, and the check keeps AddRange from receiving null.
      ArrayList messages = Validate();
      if (messages != null)
      {
        validationMessages.AddRange(messages);
      }
    }
    #endregion

  }	
}

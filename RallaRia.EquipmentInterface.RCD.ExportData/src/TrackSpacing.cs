namespace RallaRia.EquipmentInterface.RCD.ExportData
{

  using System;
  using System.Collections;

  using System.Xml;
  using System.Xml.XPath;

  using RallaRia.EquipmentInterface.RCD.Common;

  using RallaRia.Utilities;
  using RallaRia.RepresentationSystem;
 
  /// <summary>
  /// The TrackSpacing class contains either track spacing or row distance as
  /// it's child.
  /// A TrackSpacing object contains, as a child, the properties
  /// from a DistanceChoice,
  /// which TrackSpacing inherits from, and either a Distance or a RowDistance
  /// </summary>
  public class TrackSpacing : DistanceChoice
    , ICustomSerializable, IValidate
  {

    #region Constructors
    /// <summary>
    /// TrackSpacing constructor.
    /// </summary>
    public TrackSpacing():
      base()
		{
		}


		/// <summary>
    /// TrackSpacing constructor taking in a VariableNumber (Distance)
    /// This calls the DistanceChoice class constructor.
    /// </summary>
    /// <param name="distance">A value and measure representing the distance 
    /// between objects.
    /// </param>
		public TrackSpacing(VariableNumber distance) :
      base(distance)
		{
		}

		/// <summary>
    /// TrackSpacing constructor taking in a RowDistance.
    /// This calls the DistanceChoice class constructor.
    /// </summary>
    /// <param name="rowDistance">
    /// A distance between the centerlines of two adjacent product-carriers 
    /// defined by a pattern of base-plants.
    /// </param>
    public TrackSpacing(RowDistance rowDistance)
      : base(rowDistance)
		{
		}

		#endregion

		#region Serialization 
		/// <summary>
		/// Serialize from the xpath navigator
		/// </summary>
		/// <param name="xpathNavigator">XpathNavigator representing the file to serialize</param>
		/// <param name="versionInfo">Object representing the versioning for this file</param>
    /// <acronym>DSR</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overrides the DeSerialize method on the ICustomSerializable interface.</item>
    /// <item>Uses the passed in xpath navigator and parses through the xml to         construct new objects of type TrackSpacing. </item>
    /// <item>Uses the passed in VersionInfo object to Determine whether the xml being parsed        is in the correct format for the TrackSpacing object. If not an error is        raised.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Calls DeSerialize on the TrackSpacing object passing in an XPathNavigator object and a VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_trackSpacing.DeSerialize(l_xpath, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void DeSerialize(
			XPathNavigator xpathNavigator,
			VersionInfo versionInfo)
		{
			// Base class does the work here
			base.DeSerialize(xpathNavigator, versionInfo);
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
    /// <item>Overrides the Serialize method on the ICustomSerializable interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Serializes a TrackSpacing object passing in an XmlWriter and VersionInfo object.</I></B></highlight>
    /// <code>
    /// l_trackSpacing.Serialize(l_xmlWriter, l_ver);
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Serialize(
			XmlWriter xmlWriter,
			VersionInfo versionInfo)
		{
      //start writing our xml
      xmlWriter.WriteStartElement(Strings.TrackSpacing, Strings.SetupURI);

      // base object does the work here
      base.Serialize(xmlWriter, versionInfo);

      //End the document
      xmlWriter.WriteEndElement();

    }
		#endregion

		#region Validation
    /// <summary>
    /// A method to validate this objects data.  Will validate of there are no data
    /// problems with this objects properties.
    /// </summary>
    /// <returns>
    /// An arraylist of messages that describe validation issues.  If this returns
    /// a non-null, the data will be deemed invalid
    /// </returns>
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
    /// <highlight><B><I>Sample Code - Call the validate method to validate the TrackSpacing class.</I></B></highlight>
    /// <code>
    /// l_TrackSpacing.Validate();
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public ArrayList Validate() 
		{
			// Returns null; the DistanceChoice contents are never checked here, and callers must
			// handle the null result.
			return null;
		}

    /// <summary>
    /// A method to validate this objects data.  Will validate of there are no data
    /// problems with this objects properties.
    /// </summary>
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
    /// <highlight><B><I>Sample Code - Call the Validate method on the TrackSpacing class.</I></B></highlight>
    /// <code>
    /// l_TrackSpacing.Validate(new ArrayList());
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Validate(ArrayList validationMessages)
    {
      // The null check is needed because the parameterless Validate returns null.
      ArrayList messages = Validate();
      if (messages != null)
      {
        validationMessages.AddRange(messages);
      }
    }
    #endregion
  }
} // RallaRia.EquipmentInterface.RCD.ExportData

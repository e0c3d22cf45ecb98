namespace RallaRia.EquipmentInterface.RCD.ExportData
{

	using System;
	using System.Collections;
	using System.Xml;
	using System.Xml.XPath;

	using RallaRia.Utilities;
	using RallaRia.EquipmentInterface.RCD.Common;

	/// <summary>
	/// The Sequence class inherits from NamedEntityReplication.
	/// A Sequence object conatins:
	///		- a FunctionDefinitionCollection
	///		- inherited properties from NamedEntityReplication
	///	</summary>
	/// 
	public class Sequence : NamedEntityReplication
		, IValidate, ICustomSerializable 
  {

    #region Properties

		/// <summary>
		/// A Collection of FunctionDefinition's
		/// </summary>
		public FunctionDefinitionCollection FunctionDefinitions
		{
			get
			{
				return _functionDefinitions;
			}
		}
		/// <summary>
		/// The collection is created with the object and has no setter, so callers add to it in
		/// place and DeSerialize appends to whatever it already holds.
		/// </summary>
		private FunctionDefinitionCollection _functionDefinitions = new FunctionDefinitionCollection();
		#endregion


		#region Constructors

		/// <summary>
		/// Sequence Constructor. 
		/// </summary>
		public Sequence()
			: base()
		{
		}

		/// <summary>
		/// Sequence Constructor. Passes all values to NamedEntityReplication constructor
		/// </summary>
    /// <param name="name">name which is descriptive and meaningful to the receiver</param>
    /// <param name="lastModified">date and time of last modification</param>
    /// <param name="sourceNode">identifies the application instance or origin of data</param>
		public Sequence(string name,  
			DateTime lastModified, 
			Guid sourceNode)
			: base(	name, 
					  lastModified, 
					  sourceNode)
		{
		}

		/// <summary>
		/// Sequence Constructor. Passes all values including erid to 
		/// NamedEntityReplication constructor
		/// </summary>
    /// <param name="name">name which is descriptive and meaningful to the receiver</param>
    /// <param name="erid">an unique identifier for use by export/import applications only</param>
    /// <param name="lastModified">date and time of last modification</param>
    /// <param name="sourceNode">identifies the application instance or origin of data</param>
		public Sequence(string name,  
			Guid erid,
			DateTime lastModified, 
			Guid sourceNode)
			: base(	name, 
					  erid,
					  lastModified, 
					  sourceNode)
		{
		}
		#endregion



		#region Serialization

		/// <summary>
		/// DeSerial method to take an XPathNavigator containing xml data and populate the 
		/// object based upon that xml.
		/// </summary>
		/// <acronym>DSR</acronym>
		/// <!--<remarks>
		/// <para>
		/// <highlight><B><I>Integration Information</I></B></highlight>
		/// <list type="bullet">
		/// <item>Overrides the DeSerialize method in the ICustomSerializable interface.</item>
		/// </list>
		/// </para>
		/// -->
		/// <!--<example>
		/// <para>
		/// <highlight><B><I>Sample Code - DeSerializes a Sequence object passing in an XPathNavigator object and a VersionInfo object.</I></B></highlight>
		/// <code>
		/// l_Sequence.DeSerialize(l_in_xpathNavigator, l_ver);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// call the base class (NamedEntityReplication)
			base.DeSerialize(xpathNavigator, versionInfo);

			//  is there data here?
			if (xpathNavigator.MoveToFirstChild())
			{
				// Only FunctionDefinition children are read; any other child element is skipped
				// silently, and repeated reads add further entries rather than replacing the
				// existing ones.
				do
				{
					switch (xpathNavigator.LocalName)
					{
						case Strings.FunctionDefinition:
							FunctionDefinition localFunctionDefinition = new FunctionDefinition();
							localFunctionDefinition.DeSerialize(xpathNavigator, versionInfo);
							// Function definitions are kept in document order, and Serialize
							// writes them back in that same order after the base properties.
							FunctionDefinitions.Add(localFunctionDefinition);
							break;
					}
				} while (xpathNavigator.MoveToNext());

				// move back to parent level
				xpathNavigator.MoveToParent();
			}
		}


		/// <summary>
		/// Serialize method to generate an XML document for this object.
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
		/// <highlight><B><I>Sample Code - Serializes a Sequence object and passes in an XmlWriter and a VersionInfo object.</I></B></highlight>
		/// <code>
		/// l_Sequence.Serialize(l_xmlWriter, l_ver);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The base properties are written before the child elements, since attributes have to
			// come before any child content on an XmlWriter.
			xmlWriter.WriteStartElement(Strings.Sequence, Strings.SetupURI);

			//serialize the base class
			base.Serialize(xmlWriter, versionInfo);

			// iterate through the FunctionDefinition Collection
			foreach(FunctionDefinition localFunctionDefinition in FunctionDefinitions)
			{
				localFunctionDefinition.Serialize(xmlWriter, versionInfo);
			}
			
			xmlWriter.WriteEndElement();
		}
		#endregion

		
		#region Validate
		/// <summary>
		/// checks required fields to see if we have all we
		/// need to perform work.
    /// This method is overidden so the derived classes won't
    /// have to implement this method.
		/// </summary>
		/// <returns>an array list containing validation messages</returns>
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
		/// <highlight><B><I>Sample Code - Call the validate method to validate the Sequence class.</I></B></highlight>
		/// <code>
		/// l_Sequence.Validate();
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public ArrayList Validate() 
		{
			// Returns null instead of an empty list; callers must check for null, as the overload
			// below does.
			return null;
		}

		/// <summary>
		/// validates the tree but appends into an existing list.
		/// </summary>
		/// <param name="validationMessages">an arraylist of validation objects to append to</param>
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
		/// <highlight><B><I>Sample Code - Call the Validate method on the Sequence class.</I></B></highlight>
		/// <code>
		/// l_Sequence.Validate(new ArrayList());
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

}

namespace RallaRia.EquipmentInterface.RCD.ExportData
{

  using System;
  using System.Collections;
  using System.Globalization;
  using System.Xml;

  using System.Xml.XPath;

  using RallaRia.Utilities;
  using RallaRia.EquipmentInterface.RCD.Common;

	/// <summary>
	/// The Chemical class inherits from Product.  
	/// A Chemical version 1.0 is a product that is restricted to use and has information on the chemicalType.
	/// A Chemical product contains information about the required fields inherited from product and also:
	///		restrictedUse         - whether or not the chemical is restricted
	///		chemicalType           - the object containing information about the type of this chemical
	/// </summary>
	/// 
	[Serializable]
	public class Chemical : Product
		, ICustomSerializable, IValidate
	{

    /// <summary>
    /// Defaults to false, which is also what DeSerialize leaves in place when the RestrictedUse
    /// attribute is missing or empty.
    /// </summary>
    private bool _restrictedUse;

		/// <summary>
		/// Indicates whether  this chemical is restricted
		/// </summary>
		public bool RestrictedUse
		{
			get
			{
				return _restrictedUse;
			}
			set
			{
				_restrictedUse = value;
			}
		}

    private ChemicalType _chemicalType;

		/// <summary>
		/// The type of chemical that defines this chemical
		/// </summary>
		public ChemicalType ChemicalType
		{
			get
			{
				return _chemicalType;
			}
			set
			{
				// A null chemical type is rejected here, so every constructor that assigns through
				// this property fails on null, while DeSerialize writes the field directly and can
				// leave it null.
				ParamUtils.AuditObjectNull(Strings.ChemicalType, value);
				_chemicalType = value;
			}
		}


	  /// <summary>
    /// Chemical constructor
    /// </summary>
    public Chemical() 
		  : base()
    {
	  }

    #region Constructors

		/// <summary>
		/// Chemical constructor passing all values.  
		/// </summary>
    /// <param name="epaRegistrationNumber">The registration number on this product from the EPA</param>
    /// <param name="materialClassification">An enumeration containing information on what the product is made out of</param>
    /// <param name="referenceId">Reference ID used during export from trusted source. Assigned by source: 0-19999</param>
    /// <param name="restrictedUse">Whether or not this type of product is restricted in how it can be used</param>
    /// <param name="chemicalType">The object that represents what type of chemical this is</param>
		public Chemical(   
                string epaRegistrationNumber,  
                MaterialClassification materialClassification, 
								int referenceId,
                bool restrictedUse,
                ChemicalType chemicalType)
			: base(	epaRegistrationNumber, 
              materialClassification, 
							referenceId)
		{
			// Assigning through the properties rather than the fields makes the constructor apply
			// the same null audit on chemicalType as the setter.
			RestrictedUse = restrictedUse;
			ChemicalType = chemicalType;
		}

		/// <summary>
		/// Chemical constructor passing all values including name, lastModified, sourceNode, and active boolean
		/// </summary>
    /// <param name="name">name which is descriptive and meaningful to the receiver</param>
    /// <param name="lastModified">date and time of last modification</param>
    /// <param name="sourceNode">identifies the application instance or origin of data</param>
		/// <param name="active">Whether this object is active or not</param>
    /// <param name="brand">company who specialize in the manufacture of fertilizer products. To be used in making fertilizer decisions</param>
    /// <param name="epaRegistrationNumber">The registration number on this product from the EPA</param>
    /// <param name="materialClassification">An enumeration containing information on what the product is made out of</param>
    /// <param name="referenceId">Reference ID used during export from trusted source. Assigned by source: 0-19999</param>
    /// <param name="restrictedUse">Whether or not this type of product is restricted in how it can be used</param>
    /// <param name="chemicalType">The object that represents what type of chemical this is</param>
		public Chemical(   
      string name,
      DateTime lastModified, 
      Guid sourceNode,
      bool active,
      Brand brand,
      string epaRegistrationNumber,  
      MaterialClassification materialClassification, 
      int referenceId,
      bool restrictedUse,
      ChemicalType chemicalType)
			: base(	name, 
				lastModified, 
				sourceNode, 
				active,
				brand,
        epaRegistrationNumber, 
        materialClassification, 
        referenceId)
		{
			RestrictedUse = restrictedUse;
			ChemicalType = chemicalType;
		}

		/// <summary>
		/// Chemical constructor to pass all values including the erid to the base class
		/// </summary>
    /// <param name="name">name which is descriptive and meaningful to the receiver</param>
    /// <param name="erid">an unique identifier for use by export/import applications only</param>
    /// <param name="lastModified">date and time of last modification</param>
    /// <param name="sourceNode">identifies the application instance or origin of data</param>
		/// <param name="active">Whether this object is active or not</param>
    /// <param name="brand">company who specialize in the manufacture of fertilizer products. To be used in making fertilizer decisions</param>
    /// <param name="epaRegistrationNumber">The registration number on this product from the EPA</param>
    /// <param name="materialClassification">An enumeration containing information on what the product is made out of</param>
    /// <param name="referenceId">Reference ID used during export from trusted source. Assigned by source: 0-19999</param>
    /// <param name="restrictedUse">Whether or not this type of product is restricted in how it can be used</param>
    /// <param name="chemicalType">The object that represents what type of chemical this is</param>
		public Chemical(   
      string name,
			Guid erid,
			DateTime lastModified, 
			Guid sourceNode,
			bool active,
      Brand brand,
      string epaRegistrationNumber,  
      MaterialClassification materialClassification, 
			int referenceId,
      bool restrictedUse,
      ChemicalType chemicalType)
			: base(	name, 
				erid,
				lastModified, 
				sourceNode, 
				active,
				brand,
				epaRegistrationNumber, 
				materialClassification, 
				referenceId)
		{
			RestrictedUse = restrictedUse;
			ChemicalType = chemicalType;
		}
		#endregion

		/// <summary>
		/// Overriden Serialize method.  Uses passed in xmlWriter to serialize into
		/// an xml file.  Also calls Serialize on base class Product
		/// </summary>
		/// <acronym>SRL</acronym>
		/// <!--<remarks>
		/// <para>
		/// <highlight><B><I>Integration Information</I></B></highlight>
		/// <list type="bullet">
		/// <item>Overide serialize method.</item>
		/// <item>Uses the passed in xmlWriter to serialize into and xml file.</item>
		/// <item>Calls the Serialize method on the base class Product to serialize inherited elements of the Chemical class.</item>
		/// </list>
		/// </para>
		/// -->
		/// <!--<example>
		/// <para>
		/// <highlight><B><I>Sample Code - Call Serialize method and pass it an XmlWriter object and VersionInfo object. The return object will be an XmlWriter object.</I></B></highlight>
		/// <code>
		/// XmlWriter result = p_inProduct.Serialize(l_xmlWriter, l_versionInfo);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// The element name is a literal here, whereas the other classes take their element
			// names from Strings; a change to the schema name must be made in this line too.
			xmlWriter.WriteStartElement("Chemical", Strings.SetupURI);

			// serialize the base object's properties
			base.Serialize(xmlWriter, versionInfo);

			// The attribute value must be lowercase "true" or "false", because
			// XmlConvert.ToBoolean on import accepts only the XML Schema forms and bool.ToString
			// gives "True" or "False".
			RcdSerialize.WriteAttribute(xmlWriter, Strings.RestrictedUse, 
        _restrictedUse.ToString(CultureInfo.InvariantCulture).ToLower(CultureInfo.InvariantCulture));


			// The chemical type is written only as a reference, by its Erid in "B" format (braces,
			// for example {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}), so the referenced ChemicalType
			// must be serialized elsewhere in the same document. A null chemical type makes this
			// line throw.
			RcdSerialize.WriteAttribute(xmlWriter, Strings.ChemicalTypeRef, _chemicalType.Erid.ToString("B"));

			xmlWriter.WriteEndElement();

		}


		/// <summary>
		/// Overridden DeSerialize method.  Uses xpathNavigator and versionInfo to deserialize an xml
		/// document into this class.  Also calls DeSeriallize on the base class Product and
		/// on the ChemicalType class.
		/// </summary>
		/// <acronym>DSR</acronym>
		/// <!--<remarks>
		/// <para>
		/// <highlight><B><I>Integration Information</I></B></highlight>
		/// <list type="bullet">
		/// <item>Overides the DeSerialize method on the ICustomSerializable interface.</item>
		/// <item>Uses the passed in xpathNavigator and parses through the xml to      construct new objects of type ChemicalType.</item>
		/// <item>Uses the passed in VersionInfo object to Determine whether the xml being parsed       is in the correct format for the Chemical class, If not an error is raised.</item>
		/// <item>Calls the DeSerialize method on the base class Product      to deserialize inherited elements of the Chemical class.</item>
		/// </list>
		/// </para>
		/// -->
		/// <!--<example>
		/// <para>
		/// <highlight><B><I>Sample Code - Calls DeSerialize and passes XPathNavigator and VersionInfo objects.</I></B></highlight>
		/// <code>
		/// p_inProduct.DeSerialize(l_xpathNavigator, l_versionInfo);
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{

			// deserialize the Product object
			base.DeSerialize(xpathNavigator, versionInfo);

			// restricted use
			string restrictedUse = xpathNavigator.GetAttribute(Strings.RestrictedUse, string.Empty);
			// A missing or empty attribute keeps the current value instead of failing the parse.
			if (!string.IsNullOrEmpty(restrictedUse))
			{
				_restrictedUse = XmlConvert.ToBoolean(restrictedUse);
			}

			string chemicalTypeErid = xpathNavigator.GetAttribute(Strings.ChemicalTypeRef, string.Empty);
			// The reference attribute is required on import: new Guid throws when it is absent or
			// not a GUID string.
			Guid chemicalTypeGuid = new Guid(chemicalTypeErid);

			// Shared ChemicalType instances are looked up by Erid in the schema parent so that
			// several chemicals which refer to the same type end up pointing at one object.
			object chemicalType;
			// first check to see if the object has already been created, so we can point to that object
			if (!SchemaParent.ContainsReferenceData(chemicalTypeGuid, out chemicalType, typeof(ChemicalType)))
			{
				// if the chemical type has not been created, we need to create it now
				XPathNodeIterator xPathIterator;
				// When the type has not been read yet, it is located in the document with the Erid
				// XPath query and deserialized on the spot. If no node is found, the chemical type
				// stays null, and Validate reports it.
				if ((xPathIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, chemicalTypeErid))) != null)
				{
					// The first match is taken; its Erid is then compared without regard to case,
					// because the GUID text written out may differ in case from the stored
					// attribute.
					xPathIterator.MoveNext();

					if (string.Compare(xPathIterator.Current.GetAttribute(Strings.Erid, string.Empty), 
						chemicalTypeErid, true, CultureInfo.InvariantCulture) == 0)
					{
						ChemicalType localChemicalType = new ChemicalType();
						localChemicalType.DeSerialize(xPathIterator.Current, versionInfo);

						_chemicalType = localChemicalType;
						// The type is registered both in the ChemicalTypes list (once only) and in
						// the reference table, so that later chemicals take the "point" branch
						// instead of creating a duplicate.
						if (!SchemaParent.ChemicalTypes.Contains(localChemicalType))
						{
							SchemaParent.ChemicalTypes.Add(localChemicalType);
						}
						SchemaParent.AddReferenceData(localChemicalType.Erid, localChemicalType);
					}
				}
			}
			else
			{
				// point
				_chemicalType = chemicalType as ChemicalType;
			}

		}
		/// <summary>
		/// Checks to see if required fields are populated.  Required fields are:
		///		chemicalType
		/// </summary>
		/// <returns>A list of validation messages should the object not be valid</returns>
		/// <acronym>VLD</acronym>
		/// <!--<remarks>
		/// <para>
		/// <highlight><B><I>Integration Information</I></B></highlight>
		/// <list type="bullet">
		/// <item>Overides the Validate method of the IValidate interface.</item>
		/// <item>Required fields are checked and ValdiationMessages are returned if there are errors.</item>
		/// </list>
		/// </para>
		/// -->
		/// <!--<example>
		/// <para>
		/// <highlight><B><I>Sample Code - Calls Validate on a Chemical object.</I></B></highlight>
		/// <code>
		/// p_inProduct.Validate();
		/// </code>
		/// </para>
		/// </example>-->
		/// 
		public ArrayList Validate() 
		{
			// store validation messages in the ArrayList
			ArrayList validationMessages = new ArrayList();

			// The type name and the assembly-qualified name identify this object in each
			// validation message.
			string objectName = GetType().Name;
			string objectId = GetType().AssemblyQualifiedName;

      // The chemical type is the only field checked here; the Product fields are not validated by
      // this method.
      if (_chemicalType == null)
      {
        validationMessages.Add(new ValidationMessage(
                            Severity.Error,
                            objectName,
                            objectId,
                            Strings.ChemicalTypeNull));
      }

      return validationMessages;
    }

		/// <summary>
		/// Validate method to be used when a preexisting validationMessages ArrayList is
		/// already in use
		/// </summary>
		/// <param name="validationMessages">An existing validation message arrayList to add
		/// the validation to</param>
    /// <acronym>VLD</acronym>
    /// <!--<remarks>
    /// <para>
    /// <highlight><B><I>Integration Information</I></B></highlight>
    /// <list type="bullet">
    /// <item>Overides the Validate method of the IValidate interface.</item>
    /// </list>
    /// </para>
    /// -->
    /// <!--<example>
    /// <para>
    /// <highlight><B><I>Sample Code - Call Validate object to validate required fields exist in a chemical object.</I></B></highlight>
    /// <code>
    /// l_Chemical.Validate(new ArrayList());
    /// </code>
    /// </para>
    /// </example>-->
    /// 
    public void Validate(ArrayList validationMessages)
    {
      // Validate never returns null here, so the AddRange call cannot receive null.
      validationMessages.AddRange(Validate());
    }
	}

}

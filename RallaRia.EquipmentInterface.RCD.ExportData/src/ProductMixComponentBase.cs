/*
 * One entry of a product mix: the crop input component it uses and an optional solution rate.
 * Serialize writes no element of its own; it adds the product's erid as a braced GUID attribute,
 * plus a SolutionRate element, to whatever element the caller has open. DeSerialize resolves that
 * GUID first through the reference-data cache of the grandparent (SchemaParent.SchemaParent). If
 * the cache misses, it finds the element with that erid in the document, deserializes it as a crop
 * variety, chemical or fertilizer, and registers it in the grandparent's matching list and in the
 * cache. SchemaParent and its own parent must therefore be set before DeSerialize is called.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
  #region Using Directives

  using System;
  using System.Xml;
  using System.Xml.XPath;
  using System.Collections;
  using System.Globalization;

  using Utilities;

  using RallaRia.EquipmentInterface.RCD.Common;
  using RallaRia.RepresentationSystem;

  #endregion

  [Serializable]
  public class ProductMixComponentBase  : MarshalByRefObject, ICustomSerializable, IValidate
  {
    private CropInputComponent        _product;
    private VariableNumber            _solutionRate;
    private ProductMix                _schemaParent;

    #region Constructors

    public ProductMixComponentBase()
    {
    }

    /// <summary>
    /// Assigns through the properties, so both arguments pass the same null audit as the setters.
    /// </summary>
    public ProductMixComponentBase(CropInputComponent product, VariableNumber solutionRate) 
    {
      Product = product;
      SolutionRate = solutionRate;
    }

    #endregion

    #region Properties

    #region Product

    public CropInputComponent Product
    {
      get {
        return _product;
      }

      set
      {
        ParamUtils.AuditObjectNull("Product", value);
        _product = value;
      }
    }

    #endregion Product

    #region SolutionRate

    public VariableNumber SolutionRate
    {
      get {
        return _solutionRate;
      }

      set
      {
        ParamUtils.AuditObjectNull("SolutionRate", value);
        _solutionRate = value;
      }
    }

    #endregion SolutionRate

    #region SchemaParent

    public ProductMix SchemaParent
    {
      get
      {
        return this._schemaParent;
      }
      set
      {
        ParamUtils.AuditObjectNull("SchemaParent", value);
        this._schemaParent = value;
      }
    }

    #endregion SchemaParent

    #endregion Properties

    #region ICustomSerializable Methods

    public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
    {
      // Product is dereferenced unconditionally, so it must be set before writing; the "B" format
      // encloses the GUID in braces.
      RcdSerialize.WriteAttribute(xmlWriter, "cropInputComponentRef", this.Product.Erid.ToString("B"));

      if (_solutionRate != null)
        RcdSerialize.WriteVRElement(xmlWriter, "SolutionRate", _solutionRate);
    }

    public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
    {
      // The attribute must hold GUID text; a missing attribute yields an empty string, which the
      // Guid constructor rejects.
      string erid = xpathNavigator.GetAttribute("cropInputComponentRef", string.Empty);

      Guid  id = new Guid(erid);
      object obj;
      // A cache hit reuses the instance already loaded, so every component that names the same
      // erid shares one object.
      if (SchemaParent.SchemaParent.ContainsReferenceData(id, out obj, typeof(CropInputComponent)))
      {
        _product = obj as CropInputComponent;
      }
      else
      {
        // Load the crop input component
        //
        XPathNodeIterator productIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, erid));
        // When no node is found, the product keeps whatever value it already had.
        if (productIterator != null)
        {
          productIterator.MoveNext();

          // The erid comparison ignores letter case and uses invariant rules.
          if (string.Compare(productIterator.Current.GetAttribute("erid", string.Empty), erid, true, CultureInfo.InvariantCulture) == 0)
          {
            switch (productIterator.Current.LocalName)
            {
              case "CropVariety":
                CropVariety cropVariety = new CropVariety();
                // The grandparent is assigned before the child reads, and the new object is
                // registered in the cache afterwards, so later components with this erid hit the
                // cache.
                cropVariety.SchemaParent = this.SchemaParent.SchemaParent;
                cropVariety.DeSerialize(productIterator.Current, versionInfo);
                _product = cropVariety;

                if (!this.SchemaParent.SchemaParent.CropVarieties.Contains(cropVariety))
                  this.SchemaParent.SchemaParent.CropVarieties.Add(cropVariety);

                this.SchemaParent.SchemaParent.AddReferenceData(cropVariety.Erid, cropVariety);

                break;

              case "Chemical":
                Chemical chemical = new Chemical();
                chemical.SchemaParent = this.SchemaParent.SchemaParent;
                chemical.DeSerialize(productIterator.Current, versionInfo);
                _product = chemical;

                if (!this.SchemaParent.SchemaParent.Chemicals.Contains(chemical))
                  this.SchemaParent.SchemaParent.Chemicals.Add(chemical);

                this.SchemaParent.SchemaParent.AddReferenceData(chemical.Erid, chemical);

                break;

              case "Fertilizer":
                Fertilizer fertilizer = new Fertilizer();
                fertilizer.SchemaParent = this.SchemaParent.SchemaParent;
                fertilizer.DeSerialize(productIterator.Current, versionInfo);
                _product = fertilizer;

                if (!this.SchemaParent.SchemaParent.Fertilizers.Contains(fertilizer))
                  this.SchemaParent.SchemaParent.Fertilizers.Add(fertilizer);

                this.SchemaParent.SchemaParent.AddReferenceData(fertilizer.Erid, fertilizer);

                break;

              // Any other element name leaves Product null, which Validate then reports.
              default:
                _product = null;
                break;
            }
          }
        }
      }

      // Read product attributes
      //
      if (xpathNavigator.MoveToFirstChild())
      {
        do
        {
          switch (xpathNavigator.LocalName)
          {
            // Only SolutionRate children are read, and a repeated one overwrites the earlier
            // value.
            case "SolutionRate":
              // Assigned to the field directly, so the setter's null audit is bypassed here.
              _solutionRate = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
              break;
          }
        }
        while (xpathNavigator.MoveToNext());

        // Moves back to the component element, leaving the caller's navigator where it was.
        xpathNavigator.MoveToParent();
      }

    }

    #endregion

    #region IValidate Members

    public System.Collections.ArrayList Validate()
    {
        // A fresh list is built on each call; it may be empty but is never null.
        ArrayList validationMessages = new ArrayList();

        string entityName = GetType().Name;
        string fullName = GetType().AssemblyQualifiedName;

        if( _solutionRate == null )
        {
            validationMessages.Add( new ValidationMessage( Severity.Error, entityName, fullName, Strings.SolutionRateNull ) );
        }

	    if( _product == null )
	    {
		    validationMessages.Add( new ValidationMessage( Severity.Error, entityName, fullName, Strings.CropInputComponentNull ) );			
	    }

		return validationMessages;
    }

    public void Validate(ArrayList validationMessages)
    {
      // The list passed in must not be null; messages are appended to whatever it already holds.
      validationMessages.AddRange(Validate());
    }
    #endregion
  }
}

using System;
using System.Globalization;
using System.Collections;
using System.Resources;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;


namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// A crop input with an optional Brand; only the brand's erid is written, as brandRef, and the
    /// Brand object is resolved from the document while reading.
    /// </summary>
    [Serializable]
    public class CropInputComponent : CropInput, ICustomSerializable, IValidate
    {
        #region Private Attributes

        private Brand _brand = null;
        private Setup _schemaParent = null;

        #endregion

        #region Properties

        public Brand Brand
        {
            get { return _brand; }
            set
            {
                /* Note: In case of optional entity references, do not
                 * audit the parameter for null.  This provides flexibility
                 * to applications for code readability.
                 */
                _brand = value;
            }
        }

        public Setup SchemaParent
        {
            get { return _schemaParent; }
            set { _schemaParent = value; }
        }

        #endregion



        #region ctor

        /// <summary>
        /// Constructor
        /// </summary>
        public CropInputComponent()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="name"></param>
        /// <param name="lastModified"></param>
        /// <param name="sourceNode"></param>
        /// <param name="active"></param>
        /// <param name="brand"></param>
        public CropInputComponent(string name, DateTime lastModified, Guid sourceNode, bool active, Brand brand)
            : base(name, lastModified, sourceNode, active)
        {
            this.Brand = brand;
        }

        public CropInputComponent(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, Brand brand)
            : base(name, erid, lastModified, sourceNode, active)
        {
            this.Brand = brand;
        }

        #endregion ctor

        #region ICustomSerializable Members

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            base.Serialize(xmlWriter, versionInfo);

            // Brand
            if (_brand is EntityReplication)
            {
                RcdSerialize.WriteAttribute(xmlWriter, "brandRef", _brand.Erid.ToString("B"));
            }
        }

        new public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // This need to be done first since this sets value to ID attribute that is used later to create references to this element
            base.DeSerialize(xpathNavigator, versionInfo);

            // Read the brand reference
            string brandReference = xpathNavigator.GetAttribute("brandRef", string.Empty);

            // Skip if brandRef value was not provided
            if (brandReference != String.Empty)
            {
                // Create GUID out of the string
                Guid brandGuid = new Guid(brandReference);
                object referenceData;
                // Find Brand object from those already stored
                // If Brand object was not found yet, then perform search for it
                if (SchemaParent.ContainsReferenceData(brandGuid, out referenceData /* output */, typeof(Brand))==false)
                {
                    // need to find Brand in the same xmlnode as we were in
                    XPathNodeIterator xpathNodeIterator = RcdSerialize.NavigateTo(xpathNavigator, string.Format(CultureInfo.CurrentCulture, Strings.EridXPathQuery, brandReference));
                    if (xpathNodeIterator != null)
                    {
                        xpathNodeIterator.MoveNext();
                        // When the erid does not match, _brand is left as it was and no cache
                        // entry is added.
                        if (string.Compare(xpathNodeIterator.Current.GetAttribute("erid", string.Empty), brandReference, true, CultureInfo.InvariantCulture) == 0)
                        {
                            // Create proper object
                            Brand mBrand = new Brand();
                            mBrand.DeSerialize(xpathNodeIterator.Current, versionInfo);

                            // Set reference
                            _brand = mBrand;

                            // Add Brand element to the list
                            // NOTE: List work as reference to unique elements,
                            // that is, list contain references and not actuall detailed info about each Brand element.
                            // actual info is instantiated depending on which element use Brand in its definition and these
                            // references are saved only for the purpose of later resolving dependencies between elements.
                            if ((SchemaParent.Brands.Contains(mBrand) == false))
                            {
                                SchemaParent.Brands.Add(mBrand);
                            }

                            // Add Brand as reference element
                            SchemaParent.AddReferenceData(mBrand.Erid, mBrand);
                        }
                    }
                }
                else
                {
                    // When the cached object is not a Brand, _brand becomes null.
                    _brand = referenceData as Brand;
                }
            }
        }

        #endregion

        /// <summary>
        /// Validates the fields of this class.
        /// </summary>
        /// <returns>
        /// An ArrayList which contains the result messages from the validation tests.
        /// Empty list means validation tests returned successfully.
        /// </returns>
        public System.Collections.ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            base.Validate(validationMessages);

            if (_brand is EntityReplication)
            {
                _brand.Validate(validationMessages);
            }

            return validationMessages;
        }

        #region IValidate Members

        /// <summary>
        /// Validates the fields of this class.
        /// </summary>
        /// <param name="validationMessages">Array list for adding the results of the validation operation.  Empty list means validation tests returned successfully.</param>
        public void Validate(System.Collections.ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }

        #endregion
    }
}

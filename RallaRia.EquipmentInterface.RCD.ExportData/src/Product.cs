using System;
using System.Collections;
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Contains information needed to identify an amount of pure material. Any product that contains an active ingredient requires a 
    /// RateCalculation of true. Pure materials include: Percent Active Ingredient (for chemicals) or Cell Count(for lab analysis).
    /// </summary>
    [Serializable]
    public class Product: CropInputComponent, ICustomSerializable, IValidate
    {
        #region Hidden 

            /// <summary>
            /// -1 means the product is not part of a tank mix. Serialize omits the refID attribute
            /// for this value.
            /// </summary>
            private int _referenceId=-1;
            /// <summary>
            /// Empty means no registration number. Serialize then writes no attribute.
            /// </summary>
            private string _epaRegistrationNumber=String.Empty;
        #endregion

        #region Additional Public Properties

            /// <summary>
            /// Used in combination with the application material class in a tank mix.
            /// </summary>
            private MaterialClassification _materialClass;

            /// <summary>
            /// Used in combination with the application material class in a tank mix.
            /// </summary>
            public MaterialClassification MaterialClassification
            {
                    get
                    {
                        return this._materialClass;
                    }

                    set
                    {
                        this._materialClass=value;
                    }
            }

            /// <summary>
            /// EPA Registration Number --> needed with chemical Active Ingredient
            /// <para>EPA-assigned registration number of product.</para>
            /// </summary>
            public string EPARegistrationNumber
            { 
                get
                {
                    return this._epaRegistrationNumber;
                }
                set
                {
                    // Values set through this property pass through MakeValidStringAttribute.
                    // DeSerialize writes the field directly and does not do this.
                    this._epaRegistrationNumber = StringValidation.MakeValidStringAttribute(value);
                }
            }

            /// <summary>
            /// this ID is referenced by the ProductMix class to construct a tank mix representing multiple sprayed products.
            /// <para>If the product is not mixed in the tank with other products, referenceId will be -1. </para>
            /// </summary>
            public int ReferenceId
            {
                    get
                    {
                            return this._referenceId;
                    }

                    set
                    {
                            this._referenceId=value;
                    }
            }
        #endregion

        #region Constructors

            public Product()
            {
            }

            public Product (string epaRegistrationNumber, MaterialClassification materialClass, int referenceId)
            {
                // Assigns through the properties, so the registration number goes through the same
                // attribute validation as the setter.
                EPARegistrationNumber=epaRegistrationNumber;
                MaterialClassification=materialClass;
                ReferenceId=referenceId;
            }

            public Product (string name,DateTime lastModified, Guid sourceNode, 
                            bool active,
                            Brand brand,
                            string epaRegistrationNumber, MaterialClassification materialClass, int referenceId)
                 :  base (name, lastModified, sourceNode, active, brand)
            {
                EPARegistrationNumber=epaRegistrationNumber;
                MaterialClassification=materialClass;
                ReferenceId=referenceId;
            }

            public Product (string name, Guid erid,DateTime lastModified, Guid sourceNode, 
                bool active,
                Brand brand,
                string epaRegistrationNumber, MaterialClassification materialClass, int referenceId)
                : base (name, erid, lastModified, sourceNode, active, brand)
            {
                EPARegistrationNumber=epaRegistrationNumber;
                MaterialClassification=materialClass;
                ReferenceId=referenceId;
            }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes the base attributes first, then only non-default values, so an attribute missing
        /// on read means the default.
        /// </summary>
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            base.Serialize(xmlWriter, versionInfo);

            if(this._epaRegistrationNumber != string.Empty)
                RcdSerialize.WriteAttribute(xmlWriter, "epaRegistrationNumber", this._epaRegistrationNumber);

            // ProcessedMaterial is the implied default and is not written. DeSerialize maps a
            // missing attribute back to it.
            if(this._materialClass != MaterialClassification.ProcessedMaterial)
                RcdSerialize.WriteAttribute(xmlWriter, "materialClassification", this._materialClass.ToString());

            // Invariant formatting keeps the number free of culture-specific symbols.
            if(this._referenceId != -1)
                RcdSerialize.WriteAttribute(xmlWriter, "refID", 
                                            this._referenceId.ToString(NumberFormatInfo.InvariantInfo));
        }

        /// <summary>
        /// Reads the base attributes first, then this class's attributes. A missing attribute comes
        /// back as an empty string from GetAttribute.
        /// </summary>
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // A missing attribute sets the number to an empty string rather than null.
            this._epaRegistrationNumber = xpathNavigator.GetAttribute("epaRegistrationNumber", string.Empty);

            string materialClass = xpathNavigator.GetAttribute("materialClassification", string.Empty);
            if(materialClass == String.Empty)
                this._materialClass = MaterialClassification.ProcessedMaterial;
            else
                this._materialClass = (MaterialClassification) Enum.Parse(typeof(MaterialClassification), materialClass, true);

            string refId = xpathNavigator.GetAttribute("refID", string.Empty);
            // When refID is absent, the field keeps its current value, which is -1 on a newly
            // created Product.
            if(refId != string.Empty)
                this._referenceId = Convert.ToInt32(refId);
        }

        /// <summary>
        /// Collects validation messages from the base class into a new list. This class adds no
        /// checks of its own.
        /// </summary>
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            base.Validate(validationMessages);
            return validationMessages;
        }

        public void Validate(ArrayList validationMessages)
        {
            // Appends the messages from a new validation run to the caller's list.
            validationMessages.AddRange(Validate());
        }
        #endregion

    }
}

using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Writes its own CropVariety element around the base attributes. The attributes must come
    /// before the DefaultLot child, because XmlWriter does not allow attributes after child
    /// content.
    /// </summary>
    [Serializable]
    public class CropVariety : CropInputComponent, ICustomSerializable, IValidate
    {
        /// <summary>
        /// The value -1 means no reference id, and in that case no refID attribute is written.
        /// </summary>
        private int _referenceId = -1;
        private bool _treated = false;
        private bool _gmo = false; 
        private DefaultLot _defaultLot = null;
        private Crop _crop = null;

        #region Properties

        public int ReferenceId
        {
            get { return _referenceId; }
            set { _referenceId = value; }
        }
        
        public bool Treated
        {
            get { return _treated; }
            set { _treated = value; }
        }

        public bool GMO
        {
            get { return _gmo; }
            set { _gmo = value; }
        }

        public DefaultLot DefaultLot
        {
            get { return _defaultLot; }
            set
            {
                // Unlike Brand, the DefaultLot setter audits for null, so both constructors need a
                // lot that is not null, even though reading and writing allow the lot to be
                // missing.
                ParamUtils.AuditObjectNull("DefaultLot", value);
                _defaultLot = value;
            }
        }
        
        public Crop Crop
        {
            get { return _crop; }
            set { _crop = value; }
        }

        #endregion Properties

        #region ctor

        public CropVariety()
            : base()
        {
        }

        public CropVariety(string name, DateTime lastModified, Guid sourceNode, bool active, int referenceId,
                           Brand brand, bool treated, bool gmo, DefaultLot defaultLot)
            : base(name, lastModified, sourceNode, active, brand)
        {
            this.Treated = treated;
            this.GMO = gmo;
            this.DefaultLot = defaultLot;
            this.ReferenceId = referenceId;
        }


        public CropVariety(string name, Guid erid, DateTime lastModified, Guid sourceNode, bool active, int referenceId,
                           Brand brand, bool treated, bool gmo, DefaultLot defaultLot)
            : base(name, erid, lastModified, sourceNode, active, brand)
        {
            this.Treated = treated;
            this.GMO = gmo;
            this.DefaultLot = defaultLot;
            this.ReferenceId = referenceId;
        }


        #endregion ctor

        #region ICustomSerializable Members

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // CropVariety master element
            xmlWriter.WriteStartElement("CropVariety", "urn:schemas-rallaria-com:RCD:Setup");

            base.Serialize(xmlWriter, versionInfo);

            // RefId
            if (_referenceId != -1)
            {
                RcdSerialize.WriteAttribute(xmlWriter, "refID", _referenceId.ToString());
            }

            // Treated
            RcdSerialize.WriteAttribute(xmlWriter, "treated", _treated.ToString().ToLower());

            // GMO
            RcdSerialize.WriteAttribute(xmlWriter, "GMO", _gmo.ToString().ToLower());

            // Check default lot is specified
            if (_defaultLot != null)
            {
                _defaultLot.Serialize(xmlWriter, versionInfo);
            }

            // End CropVariety element
            xmlWriter.WriteEndElement();
        }

        new public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // This need to be done first since this sets value to ID attribute that is used later to create references to this element
            base.DeSerialize(xpathNavigator, versionInfo);

            // Treated
            _treated = System.Xml.XmlConvert.ToBoolean(xpathNavigator.GetAttribute("treated", string.Empty));

            // GMO
            _gmo = System.Xml.XmlConvert.ToBoolean(xpathNavigator.GetAttribute("GMO", string.Empty));

            // Ref ID
            string refId = xpathNavigator.GetAttribute("refID", string.Empty);
            if (refId != string.Empty)
            {
                _referenceId = System.Xml.XmlConvert.ToInt32(refId);
            }

            if (xpathNavigator.MoveToFirstChild())
            {
                // Read data from crop variety element
                do
                {
                    // <DefaultLot>
                    if (xpathNavigator.LocalName == "DefaultLot")
                    {
                        DefaultLot lot = new DefaultLot();
                        // The lot takes this variety's Erid as its Id. Base DeSerialize has to run
                        // first so that Erid is already set at this point.
                        lot.Id = base.Erid;
                        lot.DeSerialize(xpathNavigator, versionInfo);
                        _defaultLot = lot;
                    }

                } while (xpathNavigator.MoveToNext());

                // return back to the same position
                xpathNavigator.MoveToParent();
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
        public ArrayList Validate()
        {
            ArrayList validationMessages = new ArrayList();
            base.Validate(validationMessages);

            // Adds no checks of its own; everything comes from CropInputComponent, including the
            // brand check.
            return validationMessages;
        }

        //  #############################################################################
        //  IValidate
        //  #############################################################################
       
        /// <summary>
        /// Validates the fields of this class.
        /// </summary>
        /// <param name="validationMessages">Array list for adding the results of the validation operation.  Empty list means validation tests returned successfully.</param>
        public void Validate(ArrayList validationMessages)
        {
            validationMessages.AddRange(Validate());
        }
    }
}

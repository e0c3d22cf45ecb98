/*
 * Represents a load built from the attributes of one XML element: the XPathNavigator constructor
 * fills the ID, number and name, and the setters let callers change them. Every other ILoad member
 * returns a fixed value of false, 0, Guid.Empty or null. Each property is marked XmlIgnore.
 */
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.EIC.Models.RCD.Setup;
using System.Xml.Serialization;
using System;
using System.ComponentModel;
using RallaRia.EIC.ModelsImpl.DataModels;
using System.Xml.XPath;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class RecordedOperationTypeLoad : ILoad
    {
        /// <summary>
        /// Defaults that stay when an attribute is missing or empty.
        /// </summary>
        private Guid _id = Guid.Empty;
        private string _name = "";
        private int _number = 0;

        #region Constructors

        public RecordedOperationTypeLoad() { }

        /// <summary>
        /// Reads the loadId, loadNumber and loadName attributes of the navigator's current node in
        /// the empty namespace; GetAttribute gives an empty string for an absent attribute.
        /// </summary>
        public RecordedOperationTypeLoad(XPathNavigator nav)
        {
            string idStr = nav.GetAttribute("loadId", "");
            string numStr = nav.GetAttribute("loadNumber", "");
            // A non-empty loadId that is not in a Guid format makes the Guid constructor throw.
            _id = !string.IsNullOrEmpty(idStr) ? new Guid(idStr) : _id; 
            // A loadNumber of "7" yields 7; a non-numeric or out-of-range value makes
            // Convert.ToInt32 throw.
            _number = !string.IsNullOrEmpty(numStr) ? Convert.ToInt32(numStr) : _number;
            // No guard is needed here: a missing loadName leaves the name empty.
            _name = nav.GetAttribute("loadName", "");
        }

        #endregion

        #region ILoad Members

        [XmlIgnore]
        public Guid ID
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

        [XmlIgnore]
        public String Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
            }
        }

        [XmlIgnore]
        public Int32 Number
        {
            get
            {
                return _number;
            }
            set
            {
                _number = value;
            }
        }

        /// <summary>
        /// Fixed values: never resolved, never a totals load, crop season 0.
        /// </summary>
        [XmlIgnore]
        [DisplayName("Is Resolved?")]
        public bool IsResolved
        {
            get { return false; }
        }

        [XmlIgnore]
        [DisplayName("Is Totals Load?")]
        public Boolean IsTotalsLoad
        {
            get { return false; }
        }

        [XmlIgnore]
        [DisplayName("Crop Season")]
        public Int32 CropSeason
        {
            get { return 0; }
        }

        /// <summary>
        /// Name, destination and Setup are not resolved: their IDs are Guid.Empty and their
        /// instances null.
        /// </summary>
        [XmlIgnore]
        [DisplayName("Load Name ID")]
        public Guid LoadNameID
        {
            get
            {
                return Guid.Empty;
            }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [DisplayName("Load Name")]
        public IUserDefinedTypeInstance LoadName
        {
            get { return null; }
        }

        [XmlIgnore]
        [DisplayName("Load Destination ID")]
        public Guid LoadDestinationID
        {
            get
            {
                return Guid.Empty;
            }
        }

        [XmlIgnore]
        [DisplayName("Load Destination")]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public IUserDefinedTypeInstance LoadDestination
        {
            get { return null; }
        }

        [XmlIgnore]
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        public ISetup Setup
        {
            get { return null; }
        }

        #endregion
    }
}

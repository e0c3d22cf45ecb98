/*
 * Holds one track line between two points and moves it to and from XML. Serialize opens a
 * TrackData element, writes the base content and the segment count as an attribute, then the east
 * and north shifts, points A and B, the heading, and the bounds and signal type when they are set.
 * DeSerialize reads the attribute first, then takes child elements in any order. Serialize also
 * changes the item: shifts that are missing are set to 0 cm and kept.
 */
using System.Globalization;
using System.Xml;
using System.Xml.XPath;

using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;
using RallaRia.EquipmentInterface.RCD.Common;
namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// One track line between points A and B, with heading, shift, segment count, optional bounds
    /// and signal type.
    /// </summary>
    public class TrackData : NamedEntityReplication
    {
        #region Private Members

        private DefinedTypeValue _dtSignalType = null;
        private VariableNumber _eastShiftComponent;
        private VariableNumber _northShiftComponent;
        private SpatialPoints _aPoint;
        private SpatialPoints _bPoint;
        /// <summary>
        /// Starts at 0 and stays at its current value when a load finds no count.
        /// </summary>
        private long _numberOfSegements;
        private VariableNumber _heading;
        /// <summary>
        /// Optional bounds. Written only when set; a loaded "MBR" child replaces it.
        /// </summary>
        private MBR _mbr;
        #endregion

        #region Implementation of ICustomSerialiaze interface

        public void Serialize(System.Xml.XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // The enclosing track set reads back children with this name as TrackData items, so
            // the element name and the reader must match.
            xmlWriter.WriteStartElement("TrackData");
            base.Serialize(xmlWriter, versionInfo);
            // Written as an attribute, which the reader restores the count from.
            RcdSerialize.WriteAttribute(xmlWriter, "numberOfSegments", _numberOfSegements.ToString(CultureInfo.InvariantCulture));

            // Missing east and north shifts default to 0 cm and are kept on the item, so saving
            // fills them in.
            if (_eastShiftComponent == null)
            {
                _eastShiftComponent = new VariableNumber("vrEastShiftComponent",
                    new BaseNumber(0.00, UnitSystemManager.Instance.UnitOfMeasures["cm"]));
            }
            RcdSerialize.WriteVRElement(xmlWriter, "vrEastShiftComponent", _eastShiftComponent, string.Empty);

            if (_northShiftComponent == null)
            {
                _northShiftComponent = new VariableNumber("vrNorthShiftComponent",
                    new BaseNumber(0.00, UnitSystemManager.Instance.UnitOfMeasures["cm"]));
            }

            RcdSerialize.WriteVRElement(xmlWriter, "vrNorthShiftComponent", _northShiftComponent, string.Empty);

            //
            // write the point A
            // 
            xmlWriter.WriteStartElement("APoint");
            // A, B and the heading must be set before saving; the property setters refuse null but
            // a new item starts with null.
            SpatialPoints aPoint = new SpatialPoints(APoint.Latitude, APoint.Longitude);
            aPoint.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();

            //
            // Write the point B
            //
            xmlWriter.WriteStartElement("BPoint");
            // As with A, only the latitude and longitude of B go into the copy that is written.
            SpatialPoints bPoint = new SpatialPoints(BPoint.Latitude, BPoint.Longitude);
            bPoint.Serialize(xmlWriter, versionInfo);
            xmlWriter.WriteEndElement();

            // The heading is always written, with no null check here.
            RcdSerialize.WriteVRElement(xmlWriter, "vrHeading", _heading, string.Empty);

            if (_mbr != null)
            {
                _mbr.Serialize(xmlWriter, versionInfo);
            }

            // The signal type is optional and is written only when it has been assigned.
            if (_dtSignalType != null)
            {
                RcdSerialize.WriteDTElement(xmlWriter, "dtSignalType", _dtSignalType);
            }
     
            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            // The attribute is read while the navigator is still on the TrackData element, before
            // it moves to the children. GetAttribute gives an empty string when the attribute is
            // absent, and the check then skips the parse. A value such as "12" gives 12. A
            // non-numeric value makes XmlConvert throw.
            string segments = xpathNavigator.GetAttribute("numberOfSegments", string.Empty);
            if (!string.IsNullOrEmpty(segments))
            {
                _numberOfSegements = System.Xml.XmlConvert.ToInt64(segments);
            }

            // Children may come in any order, and unknown names are skipped.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "dtSignalType":
                            _dtSignalType = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                        case "vrEastShiftComponent":
                            // A loaded shift replaces the current one. When no shift element is
                            // present, the field keeps its old value, which may be null.
                            _eastShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrNorthShiftComponent":
                            _northShiftComponent = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "APoint":
                            SpatialPoints point = new SpatialPoints();
                            point.DeSerialize(xpathNavigator, versionInfo);
                            // Only latitude and longitude are kept from the loaded point.
                            _aPoint = new SpatialPoints(point.Latitude, point.Longitude);
                            break;
                        case "BPoint":
                            SpatialPoints point2 = new SpatialPoints();
                            point2.DeSerialize(xpathNavigator, versionInfo);
                            _bPoint = new SpatialPoints(point2.Latitude, point2.Longitude);
                            break;
                        case "vrHeading":
                            _heading = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        // A child element with this spelling is also accepted, and its text is
                        // parsed as the count. Children are read after the attribute, so a count
                        // given this way wins: an attribute of 5 and a child of 7 leave 7.
                        case "numberOfSegements":
                            _numberOfSegements = System.Xml.XmlConvert.ToInt64(xpathNavigator.Value);
                            break;
                        case "MBR":
                            // Each "MBR" child creates a new object, so with repeated children the
                            // last one is kept.
                            _mbr = new MBR();
                            _mbr.DeSerialize(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());

                // Moving back to the parent leaves the navigator on TrackData, so the caller can
                // move on to its next sibling.
                xpathNavigator.MoveToParent();
            }
        }
        #endregion

        #region Public Properties

        public VariableNumber EastShiftComponent
        {
            get { return _eastShiftComponent; }
            // Null is accepted here; Serialize then writes a 0 cm default and stores it.
            set { _eastShiftComponent = value; }
        }

        public VariableNumber NorthShiftComponent
        {
            get { return _northShiftComponent; }
            set { _northShiftComponent = value; }
        }

        public SpatialPoints APoint
        {
            get
            {
                return _aPoint;
            }
            set
            {
                // Null is refused here, so Serialize can read the point once it has been assigned.
                ParamUtils.AuditObjectNull("APoint", value);
                _aPoint = value;
            }
        }

        public SpatialPoints BPoint
        {
            get
            {
                return _bPoint;
            }
            set
            {
                ParamUtils.AuditObjectNull("BPoint", value);
                _bPoint = value;
            }
        }

        public VariableNumber Heading
        {
            get
            {
                return _heading;
            }
            set
            {
                // Like the points, the heading cannot be set back to null once it is assigned
                // through the property.
                ParamUtils.AuditObjectNull("Heading", value);
                _heading = value;
            }
        }

        public DefinedTypeValue SignalType
        {
            get { return _dtSignalType; }
            set { _dtSignalType = value; }
        }

        public long NumberofSegements
        {
            get { return _numberOfSegements; }
            // There is no range check, so any long value, including a negative one, is saved as it
            // is.
            set { _numberOfSegements = value; }
        }

        public MBR MBR
        {
            get { return _mbr; }
            set { _mbr = value; }
        }
        #endregion
    }
}

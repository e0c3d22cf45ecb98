/*
 * Reads and writes one benchmark elevation record as XML: a field reference GUID, a control
 * point's latitude and longitude, an elevation value and a recorded date. Serialize writes the
 * element and its children in a fixed layout, and DeSerialize reads the same layout back. On
 * reading, the date may come either from an attribute on the element or from a recordedDate child.
 * Both methods call the base class first, so the shared named-entity data comes before this type's
 * own content.
 */
using System;
using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using System.Xml.XPath;
using System.Xml;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    public class BenchmarkElevation : NamedEntityReplication, ICustomSerializable
    {
        private double _latitude;
        private double _longitude;
        private VariableNumber _elevation;
        private DateTime _recordedDate;
        /// <summary>
        /// DeSerialize leaves this unchanged when the eridFieldRef attribute is absent or empty, so
        /// a new instance keeps Guid.Empty.
        /// </summary>
        private Guid _fieldRef;

        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            xmlWriter.WriteStartElement("BenchmarkElevation");
            base.Serialize(xmlWriter, versionInfo);
            // Format "B" writes the GUID in braces with hyphens, a form the Guid string
            // constructor accepts on read.
            xmlWriter.WriteAttributeString("eridFieldRef", string.Empty, _fieldRef.ToString("B"));
            xmlWriter.WriteStartElement("ControlPoint");
            xmlWriter.WriteAttributeString("latitude", "urn:schemas-rallaria-com:BasicTypes", XmlConvert.ToString(_latitude));
            xmlWriter.WriteAttributeString("longitude", "urn:schemas-rallaria-com:BasicTypes", XmlConvert.ToString(_longitude));
            xmlWriter.WriteEndElement();

            RcdSerialize.WriteVRElement(xmlWriter, "vrElevation", _elevation);
            // The date goes into an attribute of a recordedDate child element, which is the form
            // the child case in DeSerialize reads.
            xmlWriter.WriteStartElement("recordedDate");
            RcdSerialize.WriteDateTimeAttribute(xmlWriter, "recordedDate", _recordedDate);
            xmlWriter.WriteEndElement();

            xmlWriter.WriteEndElement();
        }

        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            base.DeSerialize(xpathNavigator, versionInfo);

            string fieldRef = xpathNavigator.GetAttribute("eridFieldRef", string.Empty);
            if (fieldRef.Length > 0)
                _fieldRef = new Guid(fieldRef);

            // A file may hold the date as an attribute of this element instead of as a child.
            string recordedDate = xpathNavigator.GetAttribute("recordedDate", string.Empty);
            if (recordedDate.Length > 0)
                _recordedDate = XmlConvert.ToDateTime(recordedDate, XmlDateTimeSerializationMode.Utc);

            // Child elements are matched by local name and unknown names are skipped; a
            // recordedDate child read here overrides any date taken from the element's own
            // attribute above.
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "ControlPoint":
                            _latitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("latitude", "urn:schemas-rallaria-com:BasicTypes"));
                            _longitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("longitude", "urn:schemas-rallaria-com:BasicTypes"));
                            break;
                        case "vrElevation":
                            _elevation = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;

                        case "recordedDate":
                            _recordedDate = XmlConvert.ToDateTime(xpathNavigator.GetAttribute("recordedDate", string.Empty), XmlDateTimeSerializationMode.Utc);
                            break;
                    }

                } while (xpathNavigator.MoveToNext());

                // Returns the navigator to this element, so the caller's position is the same as
                // before the loop.
                xpathNavigator.MoveToParent();
            }
        }

        public double Latitude
        {
            get { return _latitude; }
            set { _latitude = value; }
        }

        public double Longitude
        {
            get { return _longitude; }
            set { _longitude = value; }
        }

        public VariableNumber Elevation
        {
            get { return _elevation; }
            set { _elevation = value; }
        }

        public DateTime RecordedDate
        {
            get { return _recordedDate; }
            set { _recordedDate = value; }
        }

        public Guid FieldRef
        {
            get { return _fieldRef; }
            set { _fieldRef = value; }
        }
    }
}

/*
 * A named, replicated entity that describes a circular track in a field: a center point, a radius
 * offset, a radial heading, a radial shift and a save method. The property setters pass each value
 * to ParamUtils.AuditObjectNull before storing it, but both full constructors assign the fields
 * directly and skip those checks. Serialize writes the save method, then the center point as
 * latitude and longitude attributes, then the three variable numbers, all in the SpatialCatalog
 * Base namespace. DeSerialize reads these children by local name in any order. Field is not part
 * of the XML.
 */
using System;
using System.Xml;
using System.Xml.XPath;

using RallaRia.EquipmentInterface.RCD.Common;
using RallaRia.EquipmentInterface.RCD.ExportData;
using RallaRia.RepresentationSystem;
using RallaRia.Spatial;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.SpatialCatalog
{
    /// <summary>
    /// Marks the type for .NET runtime serialization. This is separate from the XML path of
    /// ICustomSerializable.
    /// </summary>
    [Serializable]
    public class CircleTrack : StateNamedEntityReplication, ICustomSerializable
    {
        /// <summary>
        /// Neither Serialize nor DeSerialize touches this field, so after DeSerialize it keeps
        /// whatever value it already had.
        /// </summary>
        private Field _field = null;
        private Point _centerPoint = null;
        private VariableNumber _circleTrackRadiusOffset;
        private VariableNumber _circleTrackRadialHeading;
        private VariableNumber _circleTrackRadialShift;
        private DefinedTypeValue _circleTrackSaveMethod;
        public Field Field
        {
            get { return _field; }
            set { _field = value; }
        }
        public Point CenterPoint
        {
            get { return _centerPoint; }
            set 
            {
                // The value is checked before it is stored. DeSerialize also goes through this
                // setter for the center point.
                ParamUtils.AuditObjectNull("CenterPoint", value);
                _centerPoint = value; 
            }
        }
        public DefinedTypeValue CircleTrackSaveMethod
        {
            get { return _circleTrackSaveMethod; }
            set {
                ParamUtils.AuditObjectNull("CircleTrackSaveMethod", value); 
                _circleTrackSaveMethod = value; } 
        }
        public VariableNumber CircleTrackRadialHeading
        {
            get { return _circleTrackRadialHeading; }
            set {
                ParamUtils.AuditObjectNull("CircleTrackRadiusHeading", value); 
                _circleTrackRadialHeading = value; } 
        }
        public VariableNumber CircleTrackRadiusOffset
        {
           get { return _circleTrackRadiusOffset; }
           set { 
                ParamUtils.AuditObjectNull("CircleTrackRadiusOffset", value); 
                _circleTrackRadiusOffset = value; } 
        }
        public VariableNumber CircleTrackRadialShift
        {
            get { return _circleTrackRadialShift; }
            set { 
                ParamUtils.AuditObjectNull("CircleTrackRadiusShift", value);
                _circleTrackRadialShift = value;
            }
        }
        /// <summary>
        /// Leaves every field null. Serialize dereferences CenterPoint, so the center point must be
        /// set before writing.
        /// </summary>
        public CircleTrack(){}
        /// <summary>
        /// Passes name, time, source node and active flag to the base. The other fields are
        /// assigned as given, without the setter audits.
        /// </summary>
        public CircleTrack(string name
            ,DateTime lastModified
            ,Guid sourceNode
            ,bool active
            ,Field field
            ,Point centerPoint
            ,VariableNumber circleTrackRadiusOffset
            ,VariableNumber circleTrackRadiusHeading
            ,VariableNumber circleTrackRadiusShift
            , DefinedTypeValue circleTrackSaveMethod) : base(name, lastModified, sourceNode, active)
        {
            _field = field;
            _centerPoint = centerPoint;
            _circleTrackRadiusOffset = circleTrackRadiusOffset;
            _circleTrackRadialHeading = circleTrackRadiusHeading;
            _circleTrackRadialShift = circleTrackRadiusShift;
            _circleTrackSaveMethod = circleTrackSaveMethod;
        }
        /// <summary>
        /// Same as the constructor above, except that the entity id is supplied to the base instead
        /// of being left to it.
        /// </summary>
        public CircleTrack(string name
            , Guid erid
            , DateTime lastModified
            ,Guid sourceNode
            ,bool active
            ,Field field
            ,Point centerPoint
            ,VariableNumber circleTrackRadiusOffset
            ,VariableNumber circleTrackRadiusHeading
            ,VariableNumber circleTrackRadiusShift
            , DefinedTypeValue circleTrackSaveMethod) : base(name,erid,lastModified,sourceNode,active)
        {
            _field = field;
            _centerPoint = centerPoint;
            _circleTrackRadiusOffset = circleTrackRadiusOffset;
            _circleTrackRadialHeading = circleTrackRadiusHeading;
            _circleTrackRadialShift = circleTrackRadiusShift;
            _circleTrackSaveMethod = circleTrackSaveMethod;
        }
        #region ISerializable Members
        public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
        {
            // The outer element has an empty namespace, while the children below use the Base
            // namespace.
            xmlWriter.WriteStartElement("CircleTrack", string.Empty);
            base.Serialize(xmlWriter, versionInfo);
            RcdSerialize.WriteDTElement(xmlWriter, "dtCircleSaveMethod", _circleTrackSaveMethod, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            xmlWriter.WriteStartElement("CenterPoint", "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteAttribute(xmlWriter, "latitude", CenterPoint.Latitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            RcdSerialize.WriteAttribute(xmlWriter, "longitude", CenterPoint.Longitude.ToString(System.Globalization.CultureInfo.InvariantCulture));
            xmlWriter.WriteEndElement();
            RcdSerialize.WriteVRElement(xmlWriter, "vrRadiusOffset", _circleTrackRadiusOffset, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrRadialHeading", _circleTrackRadialHeading, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            RcdSerialize.WriteVRElement(xmlWriter, "vrRadialShift", _circleTrackRadialShift, "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base");
            xmlWriter.WriteEndElement();
        }
        public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
        {
            // The base reads its part first. The switch below then ignores any child name it does
            // not know.
            base.DeSerialize(xpathNavigator, versionInfo);
            if (xpathNavigator.MoveToFirstChild())
            {
                do
                {
                    switch (xpathNavigator.LocalName)
                    {
                        case "CenterPoint":   
                                double latitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("latitude", string.Empty));
                                double longitude = XmlConvert.ToDouble(xpathNavigator.GetAttribute("longitude", string.Empty));
                                // Point takes longitude before latitude, the reverse of the order
                                // in which the attributes are read.
                                Point centerPoint = new Point(longitude, latitude);
                                CenterPoint = centerPoint;
                            break;
                        case "vrRadiusOffset":
                            _circleTrackRadiusOffset = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "dtCircleSaveMethod":
                            _circleTrackSaveMethod = RcdSerialize.ReadDTElement(xpathNavigator, versionInfo);
                            break;
                        case "vrRadialHeading":
                            _circleTrackRadialHeading = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                        case "vrRadialShift":
                            _circleTrackRadialShift = RcdSerialize.ReadVRElement(xpathNavigator, versionInfo);
                            break;
                    }
                } while (xpathNavigator.MoveToNext());
                // Moves the navigator back to the CircleTrack element for the caller.
                xpathNavigator.MoveToParent();
            }
        }
        #endregion
    }
}

using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.Xml.Serialization;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.SpatialTools.Common;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Tools;
using RallaRia.EIC.Tools.UI.Converters;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    #region TYPES

    /// <summary>
    /// Point data type for a spatial A-B line entity or contour line.
    /// </summary>
    /// <remarks>
    /// <para>To maintain the most cross-platform compatibility, this data type should be independent of all classes that involve 
    /// any .Net desktop framework-specific or .Net Micro framework-specific reference.  Usage of this data type should be only
    /// here, and within these classes' serialization mechanisms.</para>
    /// </remarks>
    [Serializable]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [DesignerCategory("code")]
    [GeneratedCodeAttribute("xsd", "2.0.50727.42")]
    public class ABLineTypeAPoint : IAPoint, ITargetStreamProcessor
    {
        private Point _pt;

        /// <summary>
        /// c'tor
        /// </summary>
        public ABLineTypeAPoint()
        {
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="point"></param>
        public ABLineTypeAPoint(IPoint point)
            : this(point.Longitude, point.Latitude)
        {
        }

        /// <summary>
        /// c'tor
        /// </summary>
        /// <param name="lon"></param>
        /// <param name="lat"></param>
        public ABLineTypeAPoint(double lon, double lat)
        {
            _pt = new Point(lon, lat);
            longitude = lon;
            latitude = lat;
        }

        #region Fields
        /// <summary>
        /// Latitude value of the position point.
        /// </summary>
        /// <remarks>
        /// Valid values for field objects are within the range of [-90.0,+90.0].
        /// </remarks>
        [XmlAttributeAttribute()]
        public double latitude;

        /// <summary>
        /// Longitude value of the position point.
        /// </summary>
        /// <remarks>
        /// Valid values for field objects are within the range of [-180.0,+180.0].
        /// </remarks>
        [XmlAttributeAttribute()]
        public double longitude;

        #endregion

        #region IAPoint Members

        [XmlIgnore]
        public IRectangle BoundingRectangle
        {
            get { return _pt.BoundingRectangle; }
        }

        [XmlIgnore]
        public double Latitude
        {
            get { return this.latitude; }
        }

        [XmlIgnore]
        public double Longitude
        {
            get { return this.longitude; }
        }

        public void SetReferences()
        {
            _pt = new Point(longitude, latitude);
        }

        public bool ValidateReferences(ICollection<string> errors)
        {
            return true;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            return new ABLineTypeAPoint(this);
        }

        public void Move(double deltaLon, double deltaLat)
        {
            longitude += deltaLon;
            latitude += deltaLat;
            _pt.Move(deltaLon, deltaLat);
        }

        public bool Intersects(IShape shape)
        {
            return _pt.Intersects(shape);
        }

        public bool Contains(IShape shape)
        {
            return _pt.Contains(shape);
        }

        #endregion

        #region Conversions

        internal static ABLineTypeAPoint Convert(IPoint pt)
        {
            return new ABLineTypeAPoint(pt.Longitude, pt.Latitude);
        }

        #endregion

    }

    #endregion
}

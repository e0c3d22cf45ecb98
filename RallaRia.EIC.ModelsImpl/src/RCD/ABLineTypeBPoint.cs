using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel;
using System.Xml.Serialization;
using SPT = RallaRia.EIC.SpatialTools;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    public class ABLineTypeBPoint
      : RallaRia.EIC.Models.RCD.Spatial.IBPoint
      , ITargetStreamProcessor
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public double latitude;

        /// <remarks/>
        [XmlAttributeAttribute()]
        public double longitude;

        private SPT.Common.Point _pt;

        public ABLineTypeBPoint()
        {
        }

        public ABLineTypeBPoint(SPT.Common.IPoint point)
          : this(point.Longitude, point.Latitude)
        {
        }

        public ABLineTypeBPoint(double lon, double lat)
        {
            _pt = new SPT.Common.Point(lon, lat);

            this.latitude = lat;
            this.longitude = lon;
        }

        [XmlIgnore]
        public SPT.Common.IRectangle BoundingRectangle
        {
            get { return _pt.BoundingRectangle; }
        }

        [XmlIgnore]
        public double Latitude
        {
            get { return latitude; }
        }

        [XmlIgnore]
        public double Longitude
        {
            get { return longitude; }
        }

        #region ITargetStreamProcessor Members

        public void SetReferences()
        {
            _pt = new SPT.Common.Point(longitude, latitude);
        }

        public Boolean ValidateReferences(ICollection<String> errors)
        {
            // Nothing to do.
            return true;
        }

        #endregion

        #region ICloneable Members

        public object Clone()
        {
            ABLineTypeBPoint clone = new ABLineTypeBPoint(this);
            return clone;
        }

        #endregion

        public void Move(double deltaLon, double deltaLat)
        {
            longitude += deltaLon;
            latitude += deltaLat;

            _pt.Move(deltaLon, deltaLat);
        }

        public bool Intersects(SPT.Common.IShape shape)
        {
            return _pt.Intersects(shape);
        }

        public bool Contains(SPT.Common.IShape shape)
        {
            return _pt.Contains(shape);
        }

        internal static ABLineTypeBPoint FromPoint(SPT.Common.IPoint pt)
        {
            return new ABLineTypeBPoint(pt.Longitude, pt.Latitude);
        }
    }
}

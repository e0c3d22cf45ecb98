using System;
using System.Collections.Generic;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.Spatial;
using RallaRia.RepresentationSystem;
using System.Xml.Serialization;
using System.Collections;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    // Class with RepresentationValueTypes...
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABLineTypeAPoint : IAPoint, IEntityProcessor {
        private RallaRia.Spatial.Point _pt;
        
        [XmlAttribute]
        public double latitude;
        
        [XmlAttribute]
        public double longitude;
        
        public ABLineTypeAPoint() {
        }
        
        public ABLineTypeAPoint(IPoint point) : 
                this(point.Longitude, point.Latitude)
        {
        }
        
        public ABLineTypeAPoint(double lon, double lat)
        {
             _pt = new RallaRia.Spatial.Point(lon, lat);
             longitude = lon;
             latitude = lat;
        }
        
        [XmlIgnore]
        public IRectangle BoundingRectangle {
            get {
                return _pt.BoundingRectangle;
            }
        }
        
        [XmlIgnore]
        public double Latitude {
            get {
                return latitude;
            }
        }

        [XmlIgnore]
        public double Longitude {
            get {
                return longitude;
            }
        }

        public void SetReferences()
        {
            _pt = new RallaRia.Spatial.Point(longitude, latitude);
        }
        
        public bool ValidateReferences(ICollection<String> errors)
        {
            return true;
        }
        
        public object Clone()
        {
            return new ABLineTypeAPoint((IPoint)this);
        }
        
        public void Move(double deltaLon, double deltaLat)
        {
            longitude += deltaLon;
            latitude += deltaLat;
            this._pt.Move(deltaLon, deltaLat);
        }
        
        public bool Intersects(IShape shape)
        {
            return _pt.Intersects(shape);
        }
        
        public bool Contains(IShape shape)
        {
            return _pt.Contains(shape);
        }

        internal static ABLineTypeAPoint Create(IPoint point)
        {
            return new ABLineTypeAPoint(point.Longitude, point.Latitude);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABLineTypeBPoint : IBPoint, IEntityProcessor {
        private RallaRia.Spatial.Point _pt;
        
        [XmlAttribute]
        public double latitude;
        
        [XmlAttribute]
        public double longitude;
        
        public ABLineTypeBPoint() {
        }
        
        public ABLineTypeBPoint(IPoint point) : 
                this(point.Longitude, point.Latitude)
        {
        }
        
        public ABLineTypeBPoint(double lon, double lat)
        {
             _pt = new RallaRia.Spatial.Point(lon, lat);
            latitude = lat;
            longitude = lon;
        }
        
        [XmlIgnore]
        public IRectangle BoundingRectangle {
            get {
                return _pt.BoundingRectangle;
            }
        }
        
        [XmlIgnore]
        public double Latitude {
            get {
                return latitude;
            }
        }

        [XmlIgnore]
        public double Longitude {
            get {
                return longitude;
            }
        }

        public void SetReferences()
        {
            _pt = new RallaRia.Spatial.Point(longitude, latitude);
        }
        
        public bool ValidateReferences(ICollection<String> errors)
        {
            return true;
        }
        
        public object Clone()
        {
            return new ABLineTypeBPoint((IPoint)this);
        }
        
        public void Move(double deltaLon, double deltaLat)
        {
            longitude += deltaLon;
            latitude += deltaLat;
            this._pt.Move(deltaLon, deltaLat);
        }
        
        public bool Intersects(IShape shape)
        {
            return _pt.Intersects(shape);
        }
        
        public bool Contains(IShape shape)
        {
            return _pt.Contains(shape);
        }

        internal static ABLineTypeBPoint Create(IPoint point)
        {
            return new ABLineTypeBPoint(point.Longitude, point.Latitude);
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Base")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ABLineTypeSpatialProjectionReferencePoint : ISpatialProjectionReferencePoint {
        public VariableRepresentationValueType vrElevation;
        
        [TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
        [XmlIgnore]
        public VariableNumber Elevation {
            get { return ModelUtil.CreateVariableNum(vrElevation); }
            set { ModelUtil.SetType(ref vrElevation, value); }
        }

        internal static ABLineTypeSpatialProjectionReferencePoint Create(ISpatialProjectionReferencePoint spatialProjectionReferencePoint)
        {
            if (spatialProjectionReferencePoint is ABLineTypeSpatialProjectionReferencePoint)
            {
                return (ABLineTypeSpatialProjectionReferencePoint)((ABLineTypeSpatialProjectionReferencePoint)spatialProjectionReferencePoint).MemberwiseClone();
            }
            else
            {
                return ModelUtil.CreateShallowCopy<ABLineTypeSpatialProjectionReferencePoint>(spatialProjectionReferencePoint);
            }
        }
    }
}

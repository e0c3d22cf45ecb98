using System;
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Spatial;
using RallaRia.EIC.ModelsImpl.Licensing;
using RallaRia.Spatial;
using RallaRia.RepresentationSystem;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    #pragma warning disable 1591

    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldImportExportWaterManagment")]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class BenchmarkDataTypeControlPoint : IPoint, IEntityProcessor {
        private RallaRia.Spatial.Point _pt;
        
        [XmlAttribute]
        public double latitude;
        
        [XmlAttribute]
        public double longitude;
        
        public BenchmarkDataTypeControlPoint() {
        }
        
        public BenchmarkDataTypeControlPoint(IPoint point) : 
                this(point.Longitude, point.Latitude)
        {
        }
        
        public BenchmarkDataTypeControlPoint(double lon, double lat)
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

        public virtual void SetReferences()
        {
            _pt = new RallaRia.Spatial.Point(longitude, latitude);
        }
        
        public virtual bool ValidateReferences(ICollection<String> errors)
        {
            return true;
        }
        
        public object Clone()
        {
            return new BenchmarkDataTypeControlPoint((IPoint)this);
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

        internal static BenchmarkDataTypeControlPoint Create(IPoint point)
        {
            return new BenchmarkDataTypeControlPoint(point.Longitude, point.Latitude);
        }
    }
}

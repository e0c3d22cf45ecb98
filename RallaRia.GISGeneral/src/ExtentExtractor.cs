/*
 * Builds the bounding box of the visited rows. Each VisitRow reads a latitude and a longitude
 * expression and widens the extent, with X covering longitudes and Y covering latitudes. The first
 * row after construction or Reset sets all four bounds to that point, and later rows grow them
 * with Math.Min and Math.Max. Name defaults to "Extent".
 */
using System;
using RallaRia.GISGeneral;

namespace RallaRia.GISGeneral
{
    public class ExtentExtractor : IAggregate, IExpression<GisExtent> 
    {
        /// <summary>
        /// Longitude maps to XMin and XMax, latitude to YMin and YMax.
        /// </summary>
        private GisExtent _extent;
        private string _name;

        private SimpleValue<double> _latitude;
        private SimpleValue<double> _longitude;
        private bool _isNull = true;

        public ExtentExtractor(SimpleValue<double> latitude, SimpleValue<double> longitude)
        {
            _latitude = latitude;
            _longitude = longitude;
        }

        #region IExpression<GisExtent> Members
        public GisExtent Value
        {
            get { return _extent; }
        }
        #endregion

        #region IExpression Members

        public object ObjectValue
        {
            get { return _extent; }
        }

        public string Name
        {
            get { 
                if(string.IsNullOrEmpty(_name))
                {
                    _name = "Extent";
                }
                return _name; 
            }
            set { _name = value; }
        }

        public Type DataType
        {
            get { return _extent.GetType(); }
        }

        public void VisitRow(SpatialRow dataRow)
        {
            _latitude.VisitRow(dataRow);
            _longitude.VisitRow(dataRow);
            // The first point sets min and max to the same values, giving a zero-size box.
            // Example: (lat 10, lon 20) then (lat 5, lon 30) yields X 20 to 30 and Y 5 to 10.
            if (_isNull)
            {
                _extent.XMax = _extent.XMin = _longitude.Value;
                _extent.YMax = _extent.YMin = _latitude.Value;
              
                _isNull = false;
            }
            else
            {
                _extent.XMin = Math.Min(_extent.XMin, _longitude.Value);
                _extent.XMax = Math.Max(_extent.XMax, _longitude.Value);
                _extent.YMin = Math.Min(_extent.YMin, _latitude.Value);
                _extent.YMax = Math.Max(_extent.YMax, _latitude.Value);
            }
        }

        public int CompareRow(SpatialRow firstRow, SpatialRow secondRow)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public bool Equals(SpatialRow firstRow, SpatialRow secondRow)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public void Reset()
        {
            // Only the flag is cleared; the old bounds are replaced when the next point is
            // visited.
            _isNull = true;
        }
        public bool IsNull
        {
            get { return _isNull; }
        }
        #endregion
    }
  
}

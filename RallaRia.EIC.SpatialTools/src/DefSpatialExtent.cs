/*
 * Holds a rectangular extent as four boundary numbers plus one target unit of measure used to
 * present them. The first non-null boundary assigned through a property setter fixes the target
 * unit if none is set yet. Each property getter then stamps that unit onto the stored number
 * before returning it, so the bounds, Width and Height report in one target unit. Set and CopyFrom
 * replace the boundaries without touching the target unit. IsNull treats the extent as empty while
 * any boundary is missing.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;

namespace RallaRia.VALVIDEX.SpatialTools
{
	public class DefSpatialExtent : ISpatialExtent
	{
	    private BaseNumber _south;
        private BaseNumber _north;
        private BaseNumber _east;
        private BaseNumber _west;
        private UnitOfMeasure _uomTarget;

        public DefSpatialExtent()
        {
        }

        /// <summary>
        /// The target unit is taken from South's target unit alone, so a South whose target is
        /// unset leaves it null even if other boundaries have one.
        /// </summary>
        public DefSpatialExtent(ISpatialExtent extent)
        {
            _south = extent.South;
            _north = extent.North;
            _east = extent.East;
            _west = extent.West;

            // Leaves the target unit unset if the source extent has no South value.
            _uomTarget = _south != null ? _south.TargetUnitOfMeasure : null;
        }

        public BaseNumber North
        {
            get
            {
                // Writes the target unit onto the stored number object itself, so every holder of
                // that object sees the change.
                if (_uomTarget != null && _north != null)
                {
                    _north.TargetUnitOfMeasure = _uomTarget;
                }

                return (_north);
            }
            set
            {
                _north = value;

                // Only the first non-null assignment sets the target. For example, setting North
                // with a metre source unit and no target, then South in feet, leaves the extent's
                // target as metres.
                if (_uomTarget == null && !NorvaZo.IsNull(_north))
                {
                    if (_north.TargetUnitOfMeasure != null)
                    {
                        _uomTarget = _north.TargetUnitOfMeasure;
                    }
                    else
                    {
                        _uomTarget = _north.SourceUnitOfMeasure;
                    }
                }
            }
        }

        public BaseNumber South
        {
            get
            {
                if (_uomTarget != null && _south != null)
                {
                    _south.TargetUnitOfMeasure = _uomTarget;
                }

                return (_south);
            }
            set
            {
                _south = value;

                if (_uomTarget == null && !NorvaZo.IsNull(_south))
                {
                    if (_south.TargetUnitOfMeasure != null)
                    {
                        _uomTarget = _south.TargetUnitOfMeasure;
                    }
                    else
                    {
                        _uomTarget = _south.SourceUnitOfMeasure;
                    }
                }
            }
        }

        public BaseNumber East
        {
            get
            {

                if (_uomTarget != null && _east != null)
                {
                    _east.TargetUnitOfMeasure = _uomTarget;
                }

                return (_east);
            }
            set
            {
                _east = value;

                if (_uomTarget == null && !NorvaZo.IsNull(_east))
                {
                    if (_east.TargetUnitOfMeasure != null)
                    {
                        _uomTarget = _east.TargetUnitOfMeasure;
                    }
                    else
                    {
                        _uomTarget = _east.SourceUnitOfMeasure;
                    }
                }
            }
        }

        public BaseNumber West
        {
            get
            {
                if (_uomTarget != null && _west != null)
                {
                    _west.TargetUnitOfMeasure = _uomTarget;
                }

                return (_west);
            }
            set
            {
                _west = value;

                if (_uomTarget == null && !NorvaZo.IsNull(_west))
                {
                    if (_west.TargetUnitOfMeasure != null)
                    {
                        _uomTarget = _west.TargetUnitOfMeasure;
                    }
                    else
                    {
                        _uomTarget = _west.SourceUnitOfMeasure;
                    }
                }
            }
        }

        public IPoint SouthWest
        {
            get
            {
                DefPointStandAlone pt;

                pt = null;

                // Built from the fields rather than the getters, so the target unit is not stamped
                // on the corner values first.
                if (!this.IsNull())
                {
                    pt = new DefPointStandAlone(_west, _south);
                }

                return (pt);
            }
        }

        public IPoint NorthEast
        {
            get
            {
                DefPointStandAlone pt;

                pt = null;

                if (!this.IsNull())
                {
                    pt = new DefPointStandAlone(_east, _north);
                }

                return (pt);
            }
        }

        public bool IsNull()
        {
            return (_west == null || _east == null || _south == null || null == _north);
        }

        /// <summary>
        /// Leaves the target unit in place, so boundaries assigned afterwards are presented in it
        /// rather than setting their own.
        /// </summary>
        public void SetNull()
        {
            _west = null;
            _east = null;
            _north = null;
            _south = null;
        }

        public BaseNumber Width
        {
            get
            {
                BaseNumber num;

                if (this.IsNull()) return null; 
                
                // For example, East 150 and West 50 give 100. The result then takes the extent's
                // target unit, which may be null.
                num = _east - _west;

                num.TargetUnitOfMeasure = _uomTarget;

                return (num);
            }
        }        

        public BaseNumber Height
        {
            get
            {
                BaseNumber num;

                if (this.IsNull()) return null; 

                num = _north - _south;

                num.TargetUnitOfMeasure = _uomTarget;

                return (num);
            }
        }

        /// <summary>
        /// Assigns the fields directly, so unlike the property setters it never takes a target unit
        /// from the new values.
        /// </summary>
        public void Set(BaseNumber north, BaseNumber south, BaseNumber east, BaseNumber west)
        {
            _north = north;
            _south = south;
            _east = east;
            _west = west;
        }

        /// <summary>
        /// TargetUnitOfMeasure, determines the units used to expose the bounderies of the extent.
        /// Internally the extent keeps the native units of measure.
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get { return _uomTarget; }
            set { _uomTarget = value; }
        }

        public void CopyFrom(ISpatialExtent extent)
        {
            //All extent must have all units types verified that they match...
            //and they must all be valid. Otherwise throw exception
            if (null == extent)
            {
                throw new ArgumentNullException(SpatialTools.Extent);
            }
            
            // Compares the source unit types of all four bounds against East's.
            if ( extent.East.SourceUnitOfMeasure.UnitType != extent.West.SourceUnitOfMeasure.UnitType
                 || extent.East.SourceUnitOfMeasure.UnitType != extent.North.SourceUnitOfMeasure.UnitType
                 || extent.East.SourceUnitOfMeasure.UnitType != extent.South.SourceUnitOfMeasure.UnitType)
            {
                throw new ArgumentException(SpatialTools.UnitTypesDontMatch);
            }
            // Like Set, this writes the fields directly and keeps the current target unit.
            _west = extent.West;
            _east = extent.East;
            _north = extent.North;
            _south = extent.South;
        }
    }
}

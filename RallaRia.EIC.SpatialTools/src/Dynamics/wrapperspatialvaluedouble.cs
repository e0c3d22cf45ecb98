/*
 * Wraps a double spatial value so that, while IsInTimeBufferQueueingMode reports true, reads and
 * writes go to a local cache instead of the wrapped value. Outside that mode, every member passes
 * straight through to the wrapped value. The cache holds a number and an invalid flag.
 * GetCachedObjectValue exposes them as a boxed object, and MoveBufferToShape later writes a
 * buffered object into the wrapped value.
 */
using System;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.EIC.SpatialTools;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    public class WrapperSpatialValueDouble : WrapperSpatialValueDataBase, ISpatialValueDouble
    {
        /// <summary>
        /// The wrapped value. It receives every read and write outside queueing mode, and the
        /// buffered value in MoveBufferToShape.
        /// </summary>
        ISpatialValueDouble _svInternal;
        double _cachedValue;
        /// <summary>
        /// True when the cached entry stands for an invalid value. It only means something once
        /// Cached is true, which is why SetInvalid sets both.
        /// </summary>
        bool _cachedValueNull;

        public WrapperSpatialValueDouble(SpatialLayerLatencyWrapper parent, ISpatialValueDouble spatialValue, WrapperSpatialValueDataBase wrapperSpatialValueDataBase)
            : base(parent, wrapperSpatialValueDataBase)
        {
            _svInternal = spatialValue;
            // Starts with no cached entry, so in queueing mode a read or IsValid call before any
            // set or SetInvalid throws.
            Cached = false;
        }

        #region ISpatialValue Members
        /// <summary>
        /// the getter takes into account the time buffer queueing mode and in that mode
        /// will not allow access unless a value has been cached. The setter caches the value in that mode.
        /// </summary>
        public double Value
        {
            get
            {
                if (IsInTimeBufferQueueingMode())
                {
                    // The Cached check comes first, so an unset cache reports NoCacheValue
                    // whatever the invalid flag happens to hold.
                    if (Cached == false)
                        throw new ApplicationException(string.Format(SpatialTools.NoCacheValue, "WrapperSpatialValueDouble.Value"));
                    if (_cachedValueNull == true)
                        throw new ApplicationException(string.Format(SpatialTools.NullCacheValue, "WrapperSpatialValueDouble.Value"));

                    return _cachedValue;
                }
                return _svInternal.Value;
            }
            set
            {
                if (IsInTimeBufferQueueingMode())
                {
                    // Setting a value clears the invalid flag. For example, SetInvalid followed by
                    // Value = 2.5 leaves a valid cached 2.5.
                    Cached = true;
                    _cachedValueNull = false;
                    _cachedValue = value;
                    return;
                }
                _svInternal.Value = value;
            }
        }
        public void SetInvalid()
        {
            if (IsInTimeBufferQueueingMode())
            {
                // Leaves _cachedValue untouched, so the old number remains but is hidden: the
                // getter throws and GetCachedObjectValue returns null.
                Cached = true;
                _cachedValueNull = true;
                return;
            }
            _svInternal.SetInvalid();
        }
        public bool IsValid()
        {
            if (IsInTimeBufferQueueingMode())
            {
                if (Cached == false)
                    throw new ApplicationException(string.Format(SpatialTools.ValueNotSet, "WrapperSpatialValueDouble.IsValid"));

                return (_cachedValueNull == false);
            }
            return _svInternal.IsValid();
        }
        #endregion

        #region SpatialValueWrapper Members
        internal override object GetCachedObjectValue()
        {
            // Returns the cached double boxed. It returns null both when nothing is cached and
            // when the cache is marked invalid, so callers cannot tell these two cases apart.
            if (Cached)
            {
                if (_cachedValueNull)
                    return null;
                return (object)_cachedValue;
            }
            return null;
        }

        protected override void MoveBufferToShape()
        {
            // A null buffered object becomes SetInvalid on the wrapped value. Otherwise the
            // unboxing cast needs a boxed double exactly, and a boxed int would throw
            // InvalidCastException.
            object bufferedObject = GetBufferObjectValue();
            if (bufferedObject != null)
            {
                _svInternal.Value = (double)bufferedObject;
                return;
            }
            _svInternal.SetInvalid();
        }

        public override void CascadeFrom(ISpatialValue spatialValue)
        {
            if (spatialValue != null)
            {
                // Only a WrapperSpatialValueDouble is cascaded; null or any other type leaves this
                // instance, base state included, unchanged.
                WrapperSpatialValueDouble sv = spatialValue as WrapperSpatialValueDouble;
                if (sv != null)
                {
                    base.CascadeFrom(spatialValue);
                    // Copies the other instance's private cache fields directly, which C# allows
                    // within the same class.
                    _cachedValue = sv._cachedValue;
                    _cachedValueNull = sv._cachedValueNull;
                }
            }
        }
        #endregion

    }
}

/*
 * Wraps a number-valued spatial value so that writes can be held back while the owning layer runs
 * in time-buffer queueing mode. Outside that mode every read and write goes straight to the
 * wrapped value. Inside it, Value and SetInvalid only update a local cache and set the base
 * class's Cached flag, and reads come from that cache. The base class later calls
 * MoveBufferToShape to push a buffered object into the wrapped value. CascadeFrom and
 * ClearQueueingObjectReferences copy or drop the cache along with the base state, and Number and
 * ValueType are typed views over Value, so they follow the same mode rules.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// An ISpatialValueNumber wrapper, allowing it to run with a delay (e.g. through a 
    /// SpatialLayerLatencyWrapper).
    /// </summary>
    public class WrapperSpatialValueNumber
        : WrapperSpatialValueDataBase
        , ISpatialValueNumber
    {
        #region " instance members "

        /// <summary>
        /// The wrapped value: unit-of-measure properties, GetValueAt and every read or write
        /// outside queueing mode go to it.
        /// </summary>
        private RallaRia.GISGeneral.Interfaces.ISpatialValueNumber _svInternal = null;//ihs values

        /// <summary>
        /// Holds the value while queueing. A null here with Cached set means the value was marked
        /// invalid, and IsValid then reports false.
        /// </summary>
        private BaseNumber _cachedValue = null;

        #endregion

        #region " public constructors "

        /// <summary>
        /// Create a WrapperSpatialValueNumber object around an ISpatialValueNumber
        /// </summary>
        /// <param name="parent">parent layer, used for event management</param>
        /// <param name="spatialValue">the value to to wrap</param>
        /// <param name="wrapperSpatialValueDataBase">the wrapper object to the ihs parameter <see cref="WrapperSpatialValueDataBase"/></param>
        public WrapperSpatialValueNumber(SpatialLayerLatencyWrapper parent, ISpatialValueNumber spatialValue
            , WrapperSpatialValueDataBase wrapperSpatialValueDataBase)
            : base(parent, wrapperSpatialValueDataBase)
        {
            _svInternal = spatialValue;
            // Starts with no cached value, so reading Value in queueing mode throws until a write
            // or SetInvalid sets Cached.
            Cached = false;
            _cachedValue = null;
        }

        #endregion

        #region " public members "

        /// <inheritdoc cref="ISpatialValueNumber.TargetUnitOfMeasure"/>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            // Units pass straight through in either mode, so unit changes are never delayed.
            get { return _svInternal.TargetUnitOfMeasure; }
            set { _svInternal.TargetUnitOfMeasure = value; }
        }

        /// <inheritdoc cref="ISpatialValueNumber.Value"/>
        public BaseNumber Value
        {
            get
            {
                // In queueing mode the read is served only from the cache, and the wrapped value
                // is not consulted even if it holds data.
                if (IsInTimeBufferQueueingMode())
                {
                    if (Cached)
                    {
                        return _cachedValue;
                    }
                    else
                    {
                        // A read before any write in queueing mode throws rather than falling back
                        // to the wrapped value.
                        throw new ApplicationException(String.Format(SpatialTools.NoCacheValue,
                            "WrapperSpatialValueDefinedType.Value.get"));
                    }
                }
                else
                {
                    return _svInternal.Value;
                }
            }
            set
            {
                if (IsInTimeBufferQueueingMode())
                {
                    // Cached records that a value exists even when the value written is null.
                    Cached = true;
                    _cachedValue = value;
                }
                else
                {
                    _svInternal.Value = value;
                }
            }
        }

        /// <inheritdoc cref="ISpatialValueNumber.SourceUnitOfMeasure"/>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get { return _svInternal.SourceUnitOfMeasure; }
            set { _svInternal.SourceUnitOfMeasure = value; }
        }

        /// <inheritdoc cref="ISpatialValueNumber.SetInvalid()"/>
        public void SetInvalid()
        {
            // Invalid is stored as a cached null, so after this in queueing mode Value returns
            // null and IsValid returns false.
            if (IsInTimeBufferQueueingMode())
            {
                Cached = true;
                _cachedValue = null;
            }
            else
            {
                _svInternal.SetInvalid();
            }
        }

        /// <inheritdoc cref="ISpatialValueNumber.IsValid()"/>
        public bool IsValid()
        {
            if (IsInTimeBufferQueueingMode())
            {
                if (Cached)
                {
                    // A non-null number whose IsNull is true also counts as invalid.
                    return (null != _cachedValue && !_cachedValue.IsNull);
                }
                else //this should never happen, there is no user can interface
                {
                    throw new ApplicationException(String.Format(SpatialTools.NoCacheValue,
                        "WrapperSaptialValueNumber.IsValid"));
                }
            }
            else
            {
                return _svInternal.IsValid();
            }
        }

        /// <summary>
        /// Access to the cached value (if there is one). Used to implement GetAttribute in 
        /// SpatialShape.
        /// </summary>
        /// <returns>the cached value, if it exists; null otherwise</returns>
        internal override object GetCachedObjectValue()
        {
            if (Cached)
            {
                return _cachedValue;
            }
            else
            {
                return null;
            }
        }

        /// <inheritdoc cref="WrapperSpatialValueDataBase.MoveBufferToShape"/>
        /// <exception cref="ApplicationException">thrown if called in Loading or Idle Buffer
        /// states</exception>
        protected override void MoveBufferToShape()
        {
            // A null from the buffer becomes SetInvalid on the wrapped value, and anything else
            // must be a BaseNumber or the cast throws InvalidCastException.
            object value = GetBufferObjectValue();
            if (null != value)
            {
                _svInternal.Value = (BaseNumber)value;
            }
            else
            {
                _svInternal.SetInvalid();
            }
        }

        /// <see cref="ISpatialValue.CascadeFrom"/>
        public override void CascadeFrom(ISpatialValue spatialValue)
        {
            if (null != spatialValue)
            {
                // Null and values of any other type are ignored without error. For a matching
                // wrapper the base state is copied first, then the other wrapper's cached number.
                if (spatialValue is WrapperSpatialValueNumber)
                {
                    WrapperSpatialValueNumber wsv = spatialValue as WrapperSpatialValueNumber;
                    base.CascadeFrom(spatialValue);
                    _cachedValue = wsv._cachedValue;
                }
            }
        }

        internal override void ClearQueueingObjectReferences()
        {
            base.ClearQueueingObjectReferences();
            // Drops the cached number after the base has cleared its own queueing references.
            _cachedValue = null;
        }

        #endregion

        #region ISpatialValueNumber Members

        /// <see cref="ISpatialValueNumber.Number"/>
        public INumber Number
        {
            // Goes through Value, so it also throws in queueing mode when nothing is cached.
            get { return Value; }
            set
            {
                // Only BaseNumber instances pass, and a null argument fails the is test, so it
                // throws ArgumentException as well.
                if (value is BaseNumber)
                {
                    Value = (BaseNumber)value;
                }
                else
                {
                    throw new ArgumentException(
                        String.Format(SpatialTools.UnexpectedType, "BaseNumber"),
                        "value");
                }
            }
        }

        #endregion

        #region ISpatialValueNumber Members

        /// <see cref="ISpatialValueNumber.ValueType"/>
        public IValueType ValueType
        {
            // Like Number, both directions go through Value, so queueing mode applies the same
            // way.
            get { return Value; }
            set
            {
                if (value is BaseNumber)
                {
                    Value = (BaseNumber)value;
                }
                else
                {
                    throw new ArgumentException(
                        String.Format(SpatialTools.UnexpectedType, "BaseNumber"),
                        "value");
                }
            }
        }

        #endregion

        #region ISpatialValueNumber Members

        /// <see cref="ISpatialValueNumber.GetValueAt(int)"/>
        public BaseNumber GetValueAt(int row)
        {
            // Row lookups read the wrapped object as a SpatialValueNumber and ignore the cache and
            // queueing mode.
            return (_svInternal as SpatialValueNumber).GetValueAt(row);
        }

        #endregion
    }
}

/*
 * Wrap spatial values so that, while the parent latency wrapper is in time-buffer queueing mode,
 * each set value is held in a local cache instead of being written to the wrapped value.
 * MoveCacheToBuffer then pushes the cache, or null for invalid, into a DataValue registered with
 * the parent's time shifter. CommitToShape later takes the next shifted value and writes it to the
 * wrapped value or marks it invalid. Cascaded wrappers share their source's DataValue and copy its
 * cache, and a commit is passed down the chain so only its base writes. Outside queueing mode the
 * value accessors go straight to the wrapped value.
 */
using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.SpatialII.DefaultImplementation;

namespace RallaRia.EIC.SpatialTools.Dynamics 
{
    /// <summary>
    /// Base wrapper spatial value
    /// </summary>
    public abstract class WrapperSpatialValueBase
    {
        #region Private Members
        /// <summary>
        /// Whether a value has been set since the last MoveCacheToBuffer; readers in queueing mode
        /// throw when it is false.
        /// </summary>
        private bool _cachedValueSet;
        private SpatialLayerLatencyWrapper _parent;
        /// <summary>
        /// Next wrapper in the cascade chain; CascadeComplete clears it, but not
        /// _previousSpatialValue.
        /// </summary>
        private WrapperSpatialValueBase _cascadeSource;
        private WrapperSpatialValueBase _previousSpatialValue;
        #endregion

        internal abstract object GetCachedObjectValue();

        internal WrapperSpatialValueBase(SpatialLayerLatencyWrapper parent)
        {
            _parent = parent;
        }

        /// <summary>
        /// Only another wrapper is linked; any other spatial value, or null, leaves this wrapper
        /// unchanged. The cached flag is copied here, and derived overrides copy the cached value
        /// itself.
        /// </summary>
        public virtual void CascadeFrom(ISpatialValue spatialValue)
        {
            if (null != spatialValue)
            {
                WrapperSpatialValueBase wrapperSpatialValueBase = spatialValue as WrapperSpatialValueBase;
                if (null != wrapperSpatialValueBase)
                {
                    _cachedValueSet = wrapperSpatialValueBase._cachedValueSet;
                    _cascadeSource = wrapperSpatialValueBase;
                    _previousSpatialValue = wrapperSpatialValueBase;
                }
            }
        }

        /// <summary>
        /// Recurses to the end of the chain and adds one per wrapper, this one included, so a
        /// wrapper with no source gives 1 and one cascaded on a single source gives 2.
        /// </summary>
        private void IncrementCascadeLevel(ref int cascadeLevel)
        {
            if (null != _cascadeSource)
            {
                _cascadeSource.IncrementCascadeLevel(ref cascadeLevel);
            }
            cascadeLevel += 1;
        }

        /// <summary>
        /// The parent decides queueing mode on each call; once ClearQueueingObjectReferences drops
        /// the parent, the answer is always false.
        /// </summary>
        internal bool IsInTimeBufferQueueingMode()
        {
            return (null != _parent && _parent.IsInTimeBufferQueueingMode());
        }

        /// <summary>
        /// Detaches this wrapper from its source so commits here write directly through
        /// MoveBufferToShape. It dereferences the source, so a cascade must have been set first.
        /// </summary>
        internal void CascadeComplete()
        {
            WrapperSpatialValueBase cascadeSourceTail = _cascadeSource._cascadeSource;
            _cascadeSource = null;
        }

        /// <summary>
        /// Drops the links used only for queueing, which switches the accessors to the wrapped
        /// value.
        /// </summary>
        internal virtual void ClearQueueingObjectReferences()
        {
            _parent = null;
            _previousSpatialValue = null;
        } 
 
        #region Internal Properties
        internal SpatialLayerLatencyWrapper Parent
        {
            get { return _parent; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cached].
        /// </summary>
        /// <value><c>true</c> if [cached]; otherwise, <c>false</c>.</value>
        internal bool Cached
        {
            get { return _cachedValueSet; }
            set { _cachedValueSet = value; }
        }

        /// <summary>
        /// Returns the next cascaded wrapper.
        /// </summary>
        protected WrapperSpatialValueBase CascaseSource
        {
            get { return _cascadeSource; }
        }
        #endregion

        /// <summary>
        /// Returns the cascade level of a wrapper value.
        /// If the return value is 0 there is no parent cascaded.
        /// </summary>
        /// <value>The cascade length.</value>
        public Int32 CascadeLevel
        {
            get
            { 
                Int32 cascadeLevel = 0;
                IncrementCascadeLevel(ref cascadeLevel);
                return cascadeLevel;
            }
        }

        /// <summary>
        /// returns the previous spatial value, this value is not cleared on commit
        /// </summary>
        public WrapperSpatialValueBase PreviousSpatialValue
        {
            get { return _previousSpatialValue; }
        }
    }

    /// <summary>
    /// WrapperSpatialValueDataBase
    /// </summary>
    public abstract class WrapperSpatialValueDataBase : WrapperSpatialValueBase
    {
        #region Private Members
        private DataValue _dv;
        /// <summary>
        /// DataValue UnitOfMeasure "ms".
        /// </summary>
        public static readonly UnitOfMeasure UomMilliseconds = UnitSystemManager.Instance.UnitOfMeasures["ms"];
        #endregion

        /// <summary>
        /// With a source wrapper, the new one shares the source's DataValue, so both write into one
        /// buffer. Otherwise a fresh DataValue is created and registered with the time shifter only
        /// in queueing mode, and it stays null outside that mode. The no-source path reads Parent,
        /// so the parent must be non-null there.
        /// </summary>
        internal WrapperSpatialValueDataBase(SpatialLayerLatencyWrapper parent, WrapperSpatialValueDataBase wrapperSpatialValueDataBase) : base (parent)
        {
            if (null != wrapperSpatialValueDataBase)
            {
                _dv = wrapperSpatialValueDataBase._dv;
            }
            else
            {
                if (Parent.IsInTimeBufferQueueingMode())
                {
                    _dv = new DataValue(Parent.TimeShifter, 0);
                    Parent.TimeShifter.AddDataValue(_dv);
                }
                else
                {
                    _dv = null;
                }
            }
        }

        #region Internal Methods
        /// <summary>
        /// Derived values will call this method when they are ready to track buffered values
        /// </summary>
        internal void MoveCacheToBuffer()
        {
            // Pushes the current cache (null means invalid) into the buffer and clears the cached
            // flag, so a new value must be set before the next read in queueing mode. It needs the
            // DataValue that is created only in queueing mode.
            object val = GetCachedObjectValue();
            _dv.AddValue(val);
            Cached = false;
        }

        internal object GetBufferObjectValue()
        {
            // Takes the next time-shifted instance from the buffer; null when none is ready, and
            // that null commits as invalid.
            DataValueInstance dvi = _dv.GetShiftedValue(); 
            if (dvi != null)
            {
                return dvi.Value;
            }
            return null;
        }

        /// <summary>
        /// Turn the queued up data into a spatialValue on a shape.
        /// </summary>
        internal virtual void CommitToShape()
        {
            // A cascaded wrapper hands the commit to its source until the base of the chain is
            // reached. Only that base reads the shared buffer and writes to its own wrapped value.
            if(CascaseSource != null)
            {
                ((WrapperSpatialValueDataBase)CascaseSource).CommitToShape();
                return;
            }

            // this is the base of cascade.
            MoveBufferToShape();
        }
        #endregion

        #region Properties
        public void ClearBuffer()
        {
            // Discards one shifted value without writing it to the shape.
            _dv.GetShiftedValue();
        }

        public override void CascadeFrom(ISpatialValue spatialValue)
        {
            // Shares the source's DataValue only when the source is also a data wrapper; other
            // wrappers are ignored entirely, including the base link.
            if(null != spatialValue)
            {
                WrapperSpatialValueDataBase wrapperSpatialValueDataBase = spatialValue as WrapperSpatialValueDataBase;
                if(null != wrapperSpatialValueDataBase)
                {
                    base.CascadeFrom (spatialValue);
                    _dv = wrapperSpatialValueDataBase._dv;
                }
        }
        }

        /// <summary>
        /// Sets the delay as a negative time shift on the buffered data value.
        /// </summary>
        public VariableNumber Delay
        {
            set
            {
                if (_dv != null)
                {
                    // A null delay resets the shift to 0. Otherwise the value is read in
                    // milliseconds, truncated to int and stored negated, so 1.5 s becomes a time
                    // shift of -1500 ms. Nothing happens when there is no buffer.
                    int time = 0;
                    if (null != value)
                    {
                        value.TargetUnitOfMeasure = UomMilliseconds;
                        time = (int)value.TargetValue;
                    }
                    _dv.TimeShift = -time;
                }
            }
        }


        /// <value>The data value.</value>
        internal DataValue DataValue
        {
            get { return _dv; }
        }

        /// <summary>
        /// gets the Time shift between the boom centerline and the current physical position.
        /// </summary>
        public INumber TimeShift
        {
            get
            {
                // Returns a new number on each call, expressed in milliseconds.
                BaseNumber timeShift = new BaseNumber(_dv.TimeShift, UomMilliseconds);
                return timeShift;
            }
            set
            {
                // Sets the target unit on the caller's number, then stores its millisecond value
                // truncated to int, without negating it as Delay does.
                value.TargetUnitOfMeasure = UomMilliseconds;
                _dv.TimeShift = (int)value.TargetValue;
            }
        }
        #endregion

        internal override void ClearQueueingObjectReferences()
        {
            // Also drops the shared buffer reference held by this wrapper.
            base.ClearQueueingObjectReferences ();
            _dv = null;
        }

        #region Abstract Methods

        protected abstract void MoveBufferToShape();
        #endregion
    }

    /// <summary>
    /// WrapperSpatialValueBool
    /// </summary>
    public class WrapperSpatialValueBool : WrapperSpatialValueDataBase, ISpatialValueBool
    {
        #region Private Members
        private bool _cachedValue;
        /// <summary>
        /// Separate flag for a cached invalid value, since a bool cannot hold null.
        /// </summary>
        private bool _cachedValueNull;
        private ISpatialValueBool _svInternal;
        #endregion

        public WrapperSpatialValueBool(SpatialLayerLatencyWrapper parent, ISpatialValueBool spatialValue, WrapperSpatialValueDataBase wrapperSpatialValueDataBase) : base ( parent, wrapperSpatialValueDataBase)
        {
            _svInternal = spatialValue;
            // Unlike the defined-type wrapper, this constructor does not copy a source wrapper's
            // cached value; it starts uncached even when it shares the source's buffer.
            _cachedValue = false;
            _cachedValueNull = true;
            Cached = false;
        }

        #region Public Methods
        public bool IsValid()
        {
            // In queueing mode validity comes from the cache alone, and reading before any value
            // or SetInvalid has been cached throws.
            if (IsInTimeBufferQueueingMode())
            {
                if(Cached)
                {
                    return (!_cachedValueNull);
                }
                else
                {
                    throw new ApplicationException(String.Format(SpatialTools.ValueNotSet, "WrapperSpatialValueBool.IsValid"));
                }
            }
            else
            {
                return _svInternal.IsValid();
            }
        }
 
        public void SetInvalid()
        {
            // Caches an invalid marker instead of touching the wrapped value; the marker reaches
            // the shape as SetInvalid at commit.
            if (IsInTimeBufferQueueingMode())
            {
                Cached = true;
                _cachedValueNull = true;
            }
            else
            {
                _svInternal.SetInvalid();
            }
        }
        #endregion

        #region Properties
        #region ISpatialValueBool Members
        public bool Value
        {
            get
            {
                // In queueing mode only a cached valid value is returned: a cached invalid one
                // throws with NullCacheValue, and an empty cache throws with NoCacheValue.
                if (IsInTimeBufferQueueingMode())
                {
                    if(Cached)
                    {
                        if(!_cachedValueNull)
                        {
                            return _cachedValue;
                        }
                        else
                        {
                            throw new ApplicationException(String.Format(SpatialTools.NullCacheValue, "WrapperSpatialValueBool.Value"));
                        }
                    }
                    else
                    {
                        throw new ApplicationException(String.Format(SpatialTools.NoCacheValue, "WrapperSpatialValueBool.Value"));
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
                    Cached = true;
                    _cachedValueNull = false;
                    _cachedValue = value;
                }
                else
                {
                    _svInternal.Value = value;
                }
            }
        }

        #endregion


        #endregion

        #region Implement Abstract methods
        internal override object GetCachedObjectValue()
        {
            // Boxes the cached bool for the buffer; null stands for both invalid and not cached,
            // and both commit as SetInvalid.
            if (Cached)
            {
                if (_cachedValueNull)
                {
                    return null;
                }
                return _cachedValue;
            }
            return null;
        }

        protected override void MoveBufferToShape()
        {
            // A null from the buffer, whether invalid or no shifted value ready, marks the shape
            // invalid; anything else must be a boxed bool.
            object val = GetBufferObjectValue();
            if (null != val)
            {
                _svInternal.Value = (bool) val;
                return;
            }
            _svInternal.SetInvalid();
        }
        #endregion

        #region ISpatialValue members
        public override void CascadeFrom(ISpatialValue spatialValue)
        {
            if (null != spatialValue)
            {
                // Only a bool wrapper source is linked. The base calls copy the cached flag and
                // share the buffer, and the bool cache fields are copied here.
                WrapperSpatialValueBool wrapperSpatialValueBase = spatialValue as WrapperSpatialValueBool;
                if(null != wrapperSpatialValueBase)
                {
                    base.CascadeFrom (spatialValue);
                _cachedValue = wrapperSpatialValueBase._cachedValue;
                _cachedValueNull = wrapperSpatialValueBase._cachedValueNull;
            }
        }
        }
        #endregion

    }

    /// <summary>
    /// WrapperSpatialValueDefinedType
    /// </summary>
    public class WrapperSpatialValueDefinedType : WrapperSpatialValueDataBase, ISpatialValueDefinedType, ISpatialValueRepresentation, ISpatialValueType
    {
        #region Private Members
        private DefinedTypeValue _cachedValue;
        private ISpatialValueDefinedType _svInternal;
        #endregion

        public WrapperSpatialValueDefinedType(SpatialLayerLatencyWrapper parent, ISpatialValueDefinedType spatialValue, WrapperSpatialValueDataBase wrapperSpatialValueDataBase)
            : base(parent, wrapperSpatialValueDataBase)
        {
            _svInternal = spatialValue;
            // A defined-type source passes both its cached value and its cached flag, so the new
            // wrapper can be read at once in queueing mode; any other source, or none, starts
            // uncached.
            if (wrapperSpatialValueDataBase is WrapperSpatialValueDefinedType)
            {
                _cachedValue = ((WrapperSpatialValueDefinedType)wrapperSpatialValueDataBase)._cachedValue;
                Cached = wrapperSpatialValueDataBase.Cached;
            }
            else
            {
                _cachedValue = null;
                Cached = false;
            }
        }

        #region ISpatialValueDefinedType Members
        public virtual DefinedTypeValue Value
        {
            get
            {
                // In queueing mode a cached null is returned as is instead of throwing, unlike the
                // bool wrapper.
                if (IsInTimeBufferQueueingMode())
                {
                    if (Cached)
                    {
                        return _cachedValue;
                    }
                    else
                    {
                        throw new ApplicationException(String.Format(SpatialTools.NoCacheValue, "WrapperSpatialValueDefinedType.Value.get"));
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
                    Cached = true;
                    _cachedValue = value;
                }
                else
                {
                    _svInternal.Value = value;
                }
            }
        }

        /// <summary>
        /// The <see cref="DefinedRepresentation">DefinedRepresentation</see> that is used to
        /// interpret the <see cref="DefinedTypeValue">DefinedTypeValue</see>.
        /// </summary>
        public DefinedRepresentation DefinedRepresentation
        {
            // Always read from the wrapped value, even in queueing mode.
            get { return _svInternal.DefinedRepresentation; }
        }
        #endregion

        #region ISpatialValue Members

        public void SetInvalid()
        {
            if (IsInTimeBufferQueueingMode())
            {
                // Invalid is a cached null, which GetCachedObjectValue passes to the buffer and
                // commit turns into SetInvalid.
                Cached = true;
                _cachedValue = null;
            }
            else
            {
                _svInternal.SetInvalid();
            }
        }

        public bool IsValid()
        {
            if (IsInTimeBufferQueueingMode())
            {
                if (Cached)
                {
                    // A cached value that is present but reports IsNull also counts as invalid.
                    return (null != _cachedValue && !_cachedValue.IsNull);
                }
                else
                {
                    throw new ApplicationException(String.Format(SpatialTools.NoCacheValue, "WrapperSpatialValueDefinedType.IsValid"));
                }
            }
            else
            {
                return _svInternal.IsValid();
            }
        }

        #endregion

        #region Implement Abstract methods
        internal override object GetCachedObjectValue()
        {
            if (Cached)
            {
                return _cachedValue;
            }
            return null;
        }

        protected override void MoveBufferToShape()
        {
            object val = GetBufferObjectValue();
            // Anything other than null from the buffer must be a DefinedTypeValue, as
            // MoveCacheToBuffer stored it.
            if (null != val)
            {
                _svInternal.Value = (DefinedTypeValue)val;
                return;
            }
            _svInternal.SetInvalid();
        }
        #endregion

        #region ISpatialValue members
        public override void CascadeFrom(ISpatialValue spatialValue)
        {
            if (null != spatialValue)
            {
                WrapperSpatialValueDefinedType wrapperSpatialValueDefinedType = spatialValue as WrapperSpatialValueDefinedType;
                if (null != wrapperSpatialValueDefinedType)
                {
                    // base.CascadeFrom copies the cached flag and shares the buffer; only the
                    // cached value itself is copied here.
                    base.CascadeFrom(spatialValue);
                    _cachedValue = wrapperSpatialValueDefinedType._cachedValue;
                }
            }
        }
        #endregion

        #region ISpatialValueRepresentation Members
        public Representation Representation
        {
            get { return _svInternal.DefinedRepresentation; }
        }
        #endregion

        #region ISpatialValueType Members
        public IValueType ValueType
        {
            // Goes through Value, so in queueing mode it reads the cache and throws when nothing
            // is cached.
            get { return Value; }
            set
            {
                // Only a DefinedTypeValue is accepted; any other type, or null, throws
                // ArgumentException.
                if (value is DefinedTypeValue)
                {
                    Value = (DefinedTypeValue)value;
                }
                else
                {
                    throw new ArgumentException(string.Format(SpatialTools.UnexpectedType, "DefinedTypeValue"), "value");
                }
            }
        }
        #endregion

        internal override void ClearQueueingObjectReferences()
        {
            // Also drops the cached value, so nothing from queueing survives once the wrapper
            // writes directly.
            base.ClearQueueingObjectReferences();
            _cachedValue = null;
        }

        public DefinedTypeValue GetValueAt(int row)
        {
            // Bypasses the cache and queueing mode and reads the row straight from the wrapped
            // value. The wrapped value must be a SpatialValueDefinedType, or the cast throws
            // InvalidCastException.
            return ((SpatialValueDefinedType)_svInternal).GetValueAt(row);
        }
    }
}

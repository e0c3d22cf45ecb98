/*
 * Exposes number, Int32 and byte attribute values of a DefShapeLayerBase through value interfaces,
 * always acting on the row the layer currently points at. Two storage styles appear. The
 * column-backed classes index the layer's CurrentRow by a DataColumn ordinal and mark a missing
 * value with DBNull. The ICSpatialValue-derived classes keep a list of entries, each tagged with
 * the row where it starts, and track their own CurrentRowIndex and CurrentICValueIndex, which must
 * match the layer's CurrentShapeIndex before any get or set. The Number and ValueType setters of
 * the number classes hand their result to Value, so the unit-type check and the conversion of
 * foreign INumber objects run on every path.
 */
using System;
using System.Data;
using System.Globalization;

using RallaRia.Exceptions;

using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.SpatialII.DefaultImplementation
{
    /// <summary>
    /// Number implementation of ISpatialCValueRepresentation
    /// </summary>
    public class SpatialICValueNumber : ICSpatialValue, ISpatialValueNumber
    {
        #region member fields
        /// <summary>
        /// Gives the unit type that every incoming number must share. The Value, Number and
        /// ValueType setters compare UnitType only, so another unit of the same type is accepted.
        /// </summary>
        private UnitOfMeasure _uomSource;
        /// <summary>
        /// Written into the stored BaseNumber each time Value is read, so the caller gets the
        /// number set to this instance's target unit.
        /// </summary>
        private UnitOfMeasure _uomTarget;
        #endregion

        /// <summary>
        /// in   : SpatialLayer
        /// out  : -
        /// cond : -
        /// desc : Constructor
        /// </summary>
        /// <param name="spatialLayer">Parent DefShapeLayerBase</param>
        /// <param name="uomSource">Source unit of measure</param>
        /// <param name="uomTarget">Target unit of measure</param>
        public SpatialICValueNumber(DefShapeLayerBase spatialLayer, UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : 
		base (spatialLayer)
        {
            // Both units are required here because the setters later read
            // SourceUnitOfMeasure.UnitType and the getter hands _uomTarget to every number it
            // returns.
            if (null == uomSource) { ExceptionManager.Throw(new ArgumentNullException(Strings.SourceUnitOfMeasure)); }
            if (null == uomTarget) { ExceptionManager.Throw(new ArgumentNullException(Strings.TargetUnitOfMeasure)); }

            _uomSource = uomSource;
            _uomTarget = uomTarget;
        }

        #region "BaseNumberValue"

        /// <summary>
        /// One list entry: the row where this value starts plus the number held from that row on. A
        /// null number marks a range that has no value.
        /// </summary>
        internal class BaseNumberValueIndex : ValueIndex
        {
            private BaseNumber _number;

            internal BaseNumberValueIndex(int rowIndex, BaseNumber number) : 
                base(rowIndex)
            {
                _number = number;
            }

            public BaseNumber Number
            {
                get { return _number; }
            }

            /// <summary>
            /// A range without a value is stored as a null number, not as a separate flag, so this
            /// test is the only way to tell it apart.
            /// </summary>
            public override bool IsNull()
            {
                return (null == Number);
            }
        }

        /// <summary>
        /// in   : -
        /// out  : BaseNumber
        /// cond : -
        /// desc : Gets or sets the number of the current row
        /// </summary>
        public BaseNumber Value   
        {
            get
            {
                // The list position is only meaningful for the row it was advanced to. If the
                // layer has moved to another shape without this value following, reading would
                // return another row's number.
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
                // CurrentICValueIndex can be out of range when the list is empty or not yet
                // positioned, and the casts below would then fail.
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
               
                // The current entry must start at or before the current row. For example, an entry
                // starting at row 5 cannot answer for row 3.
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));

                // A null entry returns null before the cast below dereferences Number. For a real
                // number, the target unit is assigned on the stored object itself, so the value
                // kept in the list also carries it afterwards.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull()) return null;
                ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number.TargetUnitOfMeasure = _uomTarget;
                return ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number;
            }
            set
            {
                // The same row-sync rule as the getter applies. Writing to an unsynchronised
                // position would put the value into the wrong range.
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch)); 
                // A negative CurrentRowIndex means no row is selected. This check comes before the
                // empty-list branch so that no entry is ever added at a negative row.
                if (CurrentRowIndex < 0) ExceptionManager.Throw(new ApplicationException(Strings.NoCurrentRow));
                // A null number does not become an entry here. It is handed to SetInvalid, which
                // the base class provides.
                if (null == value) {this.SetInvalid(); return; }
                    
                // Only the unit types are compared. Two different units of the same type both
                // pass, while a number whose unit type differs from SourceUnitOfMeasure is
                // rejected with both DomainIDs in the message.
                if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture,
                                                                                                            Strings.InvalidUnitType,
                                                                                                            SourceUnitOfMeasure.UnitType.DomainID,
                                                                                                            value.SourceUnitOfMeasure.UnitType.DomainID)));

                // The first value ever written becomes the only entry, starting at the current
                // row, and the position is set to it. No comparison with an existing value is
                // needed.
                if (0 == Values.Count) 
                {
                    Values.Add(new BaseNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex = 0;
                    return;
                }
                // Once the list has entries, the position must point at one of them, because the
                // old entry is read and replaced below.
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
                // This repeats the getter's rule that the current entry cannot start after the
                // current row, so a new entry never lands before the range it follows.
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));

                // The null test runs first so that Compare is never called on a null Number. If
                // Compare returns 0, the current entry already holds this value and nothing
                // changes.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || 
                    (0 != ((BaseNumberValueIndex)Values[CurrentICValueIndex]).Number.Compare(value)))
                {
                    // The old entry is kept so that its number can be carried to the row after the
                    // current one.
                    ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old entry still covers keep the old value.
                    if (ReplaceCurrentEntry(new BaseNumberValueIndex(CurrentRowIndex + 1, ((BaseNumberValueIndex)oldIndex).Number), new BaseNumberValueIndex(CurrentRowIndex, value)))
                    {
                        return;
                    }
                    // This path runs when ReplaceCurrentEntry returns false. Example: with entries
                    // [(row 0, 5)] at row 3, setting 7 calls ReplaceCurrentEntry with (4, 5) and
                    // (3, 7). On false, (3, 7) is inserted at position 1 and the position moves to
                    // it.
                    Values.Insert(CurrentICValueIndex + 1, new BaseNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex += 1;
                }
            }
        }		
		#endregion

		#region "ISpatialValueUomNumber Members"

        /// <summary>
        /// in   : -
        /// out  : SourceUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the source measure type
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomSource;
            }
            // No null check is done here, unlike in the constructor. The Value setter reads this
            // property's UnitType, so it must not be null by then.
            set
            {
                _uomSource = value;
            }
        }

        /// <summary>
        /// in   : -
        /// out  : TargetUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the target measure type
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get
            {
                return _uomTarget;
            }
            // The new unit takes effect on the next Value read, which writes it into the stored
            // number.
            set
            {
                _uomTarget = value;
            }
        }
		#endregion

		#region "ISpatialValueNumber Members"

        /// <summary>
        /// in   : -
        /// out  : Measure in target measure type
        /// cond : -
        /// desc : Gets or sets the unconverted measure
        /// </summary>
        public INumber Number
        {
            // Reading goes through Value, so the same row-sync and range checks apply, and a null
            // entry yields null.
            get
            {
                return Value;
            }

            set
            {
                // A BaseNumber is stored as it is. Any other INumber is rebuilt from its source
                // value and source unit, so the list holds only BaseNumber objects.
                if (null != value)  
                {
                    if (value is BaseNumber) this.Value = (BaseNumber)value;
                    else this.Value = new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure);
                }
                else 
                    this.SetInvalid();
            }
        }
        #endregion

		#region "ISpatialValueType Members"

        /// <summary>
        /// in   : -
        /// out  : value
        /// cond : -
        /// desc : Gets or sets the value
        /// </summary>
        public IValueType ValueType
        {
            // Returns the same object as Value, so it is null for a range without a value.
            get
            {
                return Value;
            }

            set
            {
                if (null != value) 
                {
                    // Unit types are checked before conversion so that a mismatched INumber is
                    // rejected with both DomainIDs. A BaseNumber is checked again inside the Value
                    // setter.
                    if (value is INumber)
                    {
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(String.Format(
																					CultureInfo.CurrentCulture,
																					Strings.InvalidUnitType,
																					SourceUnitOfMeasure.UnitType.DomainID,
																					((INumber)value).SourceUnitOfMeasure.UnitType.DomainID)));
					}

                    // A BaseNumber goes in directly and another INumber is copied into a new
                    // BaseNumber. Any other IValueType is rejected with ExpectedBaseNumber.
                    if (value is BaseNumber) Value = (BaseNumber)(value);
                    else if (value is INumber) Value = new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure);
                    else ExceptionManager.Throw(new ArgumentException(Strings.ExpectedBaseNumber,Strings.value)); 
                } 
                else
                    this.SetInvalid();
            }
        }
        #endregion

		#region implementation
        /// <summary>
        /// Supplies the base class with an entry that holds no number, starting at the current row.
        /// </summary>
        internal override ValueIndex GetNullValueIndex() { return new BaseNumberValueIndex(CurrentRowIndex, null); }

		#endregion
	}

    /// <summary>
    /// Defines a variable number value that can be querried or set in a Datatable. 
    /// </summary>
    public class SpatialValueVariableNumber : ISpatialValueRepresentationNumber
    {
        #region member fields
        /// <summary>
        /// Its Ordinal selects the cell in the layer's CurrentRow, and its ColumnName is used by
        /// GetValueAt for other rows.
        /// </summary>
        private DataColumn _dataColumn;
        private UnitOfMeasure _uomSource;
        private UnitOfMeasure _uomTarget;
        /// <summary>
        /// Used to wrap plain INumber input into a VariableNumber. It is also what Representation
        /// returns.
        /// </summary>
        private VariableRepresentation _variableRepresentation;
        /// <summary>
        /// All reads and writes go to this layer's CurrentRow, so the value follows whatever row
        /// the layer is on.
        /// </summary>
        private DefShapeLayerBase _spatialLayer;
        #endregion

		#region constructors
        /// <summary>
        /// in   : dataColumn, variableRepresentation
        /// out  : -
        /// cond : -
        /// desc : Contructor
        /// </summary>
        /// <param name="spatialLayer">The parent DefShapeLayerBase</param>
        /// <param name="dataColumn">A column in the DefShapeLayerBase table</param>
        /// <param name="variableRepresentation">A variable represenation belonging to the column</param>
        /// <param name="uomSource">Source uom</param>
        /// <param name="uomTarget">Target uom</param>
		public SpatialValueVariableNumber(DefShapeLayerBase spatialLayer, DataColumn dataColumn, VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
            // Every argument is required because each member dereferences the layer, the column or
            // a unit, and the representation is used for wrapping.
            if (null == spatialLayer) { ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer)); }
            if (null == dataColumn) { ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn)); }
			if (null == variableRepresentation) { ExceptionManager.Throw(new ArgumentNullException(Strings.VariableRepresentation)); }
            if (null == uomSource) { ExceptionManager.Throw(new ArgumentNullException(Strings.SourceUnitOfMeasure)); }
            if (null == uomTarget) { ExceptionManager.Throw(new ArgumentNullException(Strings.TargetUnitOfMeasure)); }

			_dataColumn = dataColumn;
			_variableRepresentation = variableRepresentation;
            _uomSource = uomSource;
            _uomTarget = uomTarget;
            _spatialLayer = spatialLayer;
		}
		#endregion
        
		#region "ISpatialValueRepresentationNumber Members"
        /// <summary>
        /// in   : -
        /// out  : variableRepresentation
        /// cond : -
        /// desc : Gets or sets the variableRepresentation
        /// </summary>
        public VariableRepresentation VariableRepresentation
        {
            get
            {
                return _variableRepresentation;
            }
            set
            {
                _variableRepresentation = value;
            }
        }


        /// <summary>
        /// in   : - 
        /// out  : VariableNumber
        /// cond : -
        /// desc -  Return VariableNumber Representation 
        /// </summary>
        public VariableNumber Value
        {

            get
            {
                // The as-cast turns DBNull, or any cell that is not a VariableNumber, into null
                // instead of throwing.
                return _spatialLayer.CurrentRow[_dataColumn.Ordinal] as VariableNumber;
            }
            set
            {
                if (null != value)
                {
					// This setter resets TargetUnitOfMeasure to the source unit when the target is
					// missing or of another unit type. The change is kept in the field after the
					// call.
					if (null == TargetUnitOfMeasure || SourceUnitOfMeasure.UnitType != TargetUnitOfMeasure.UnitType) TargetUnitOfMeasure = SourceUnitOfMeasure;
                    // The incoming number must match the source unit type, for the same reason as
                    // in the other setters.
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(
																					String.Format( CultureInfo.CurrentCulture,
                                                                                                Strings.InvalidUnitType,
                                                                                                SourceUnitOfMeasure.UnitType.DomainID, 
                                                                                                value.SourceUnitOfMeasure.UnitType.DomainID)));
                    // The VariableNumber object itself is placed in the cell. The column must
                    // accept that type.
                    _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
                }
                else
                    this.SetInvalid();
            }
        }
		#endregion

		#region "ISpatialValueRepresentation Members"
        /// <summary>
        /// in   : -
        /// out  : representation
        /// cond : -
        /// desc : Gets the representation
        /// </summary>
        public Representation Representation
        {
            // Exposes the same object as VariableRepresentation, as its base type, so replacing
            // VariableRepresentation also changes this result.
            get
            {
                return _variableRepresentation;
            }
        }

		#endregion

		#region "ISpatialValueUomNumber Members"
        /// <summary>
        /// in   : -
        /// out  : SourceUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the source measure type
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomSource;
            }
            set
            {
                _uomSource = value;
            }
        }

        /// <summary>
        /// in   : -
        /// out  : TargetUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the target measure type
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get
            {
                return _uomTarget;
            }
            set
            {
                _uomTarget = value;
            }
        }
		#endregion

		#region "ISpatialValueNumber Members"
		/// <summary>
        /// in   : -
        /// out  : Measure in target measure type                
        /// cond : -
        /// desc : Gets or sets the measure
        /// </summary>
        public INumber Number
        {
            get
            {
                return Value;
            }
            set
            {
                // Null is handed to SetInvalid, which writes DBNull to the cell.
                if (null != value) {
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(String.Format(
                                                                                                                    CultureInfo.CurrentCulture,
                                                                                                                    Strings.InvalidUnitType,
                                                                                                                    SourceUnitOfMeasure.UnitType.DomainID,
                                                                                                                    value.SourceUnitOfMeasure.UnitType.DomainID)));
                    // A plain INumber is wrapped as a VariableNumber, using this column's
                    // representation around a copy of its source value and unit.
                    if (value is VariableNumber) Value = (VariableNumber)value;
                    else Value = new VariableNumber(VariableRepresentation, new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure));
                }
                else
                    this.SetInvalid();
            }
        }

		#endregion

		#region "ISpatialValueType Members"

        /// <summary>
        /// in   : -
        /// out  : value
        /// cond : -
        /// desc : Gets or sets the value
        /// </summary>
        public IValueType ValueType
        {
            get
            {
                return Value;
            }

            set
            {
                // The unit check happens here for any INumber, and again in the Value setter once
                // the value is a VariableNumber.
                if (null != value) 
                {
                    if (value is INumber)
                    {
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                            ExceptionManager.Throw(new ApplicationException(String.Format(
                                                                                    CultureInfo.CurrentCulture,
                                                                                    Strings.InvalidUnitType,
                                                                                    SourceUnitOfMeasure.UnitType.DomainID,
                                                                                    ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID)));
                    }

                    // A VariableNumber goes in directly and another INumber is wrapped. Other
                    // value types are rejected with ExpectedVariableNumber.
                    if (value is VariableNumber)
                        Value = (VariableNumber)value;
                    else if (value is INumber)
                        Value = new VariableNumber(VariableRepresentation,new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure));
                    else 
                        ExceptionManager.Throw(new ArgumentException(Strings.ExpectedVariableNumber,Strings.value)); 
                }
                else
                    this.SetInvalid();
            }
        }
        #endregion

		/// <summary>
		/// Only DBNull counts as invalid. DBNull.Value.Equals is true just for that instance, so a
		/// cell holding a non-VariableNumber object still counts as valid even though Value reads
		/// it as null.
		/// </summary>
		public bool IsValid() { return !System.DBNull.Value.Equals(_spatialLayer.CurrentRow[_dataColumn.Ordinal]); }
		/// <summary>
		/// Marks the value as missing by writing DBNull into the cell of the current row.
		/// </summary>
		public void SetInvalid() { _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value; }

        /// <summary>
        /// Reads another row through the layer, by column name and without moving CurrentRow. The
        /// as-cast yields null for DBNull or a foreign type.
        /// </summary>
        public VariableNumber GetValueAt(int row)
        {
            return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as VariableNumber;
        }

	}   // End of SpatialValueVariableNumber class

    /// <summary>
    /// Defines a represenation value that can be querried or set in a ICDatatable. 
    /// </summary>
	public class SpatialICValueRepresentationNumber : ICSpatialValue, ISpatialValueRepresentationNumber
	{
        #region member fields
		/// <summary>
		/// Works like SpatialICValueNumber, but its entries hold VariableNumber objects tied to
		/// _variableRepresentation.
		/// </summary>
		private UnitOfMeasure _uomSource;
        private UnitOfMeasure _uomTarget;
        private VariableRepresentation _variableRepresentation;
        #endregion


		#region constructors
        /// <summary>
        /// in   : variableRepresentation
        /// out  : -
        /// cond : -
        /// desc : Contructor
        /// </summary>
        /// <param name="spatialLayer">The parent DefShapeLayerBase</param>
        /// <param name="variableRepresentation">A variable represenation belonging to the value</param>
        /// <param name="uomSource">Source uom</param>
        /// <param name="uomTarget">Target uom</param>
		public SpatialICValueRepresentationNumber(DefShapeLayerBase spatialLayer, VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget) : 
		base (spatialLayer)
		{

            // Only this class's own arguments are checked here. The layer is passed to the base
            // constructor.
            if (null == variableRepresentation) ExceptionManager.Throw(new ArgumentNullException(Strings.VariableRepresentation));
            if (null == uomSource) ExceptionManager.Throw(new ArgumentNullException(Strings.SourceUnitOfMeasure));
            if (null == uomTarget) ExceptionManager.Throw(new ArgumentNullException(Strings.TargetUnitOfMeasure));

			_uomSource = uomSource;
            _uomTarget = uomTarget;
			_variableRepresentation = variableRepresentation;
		}
		#endregion
        
		#region "ISpatialValueRepresentationNumber Members"
        /// <summary>
        /// in   : -
        /// out  : variableRepresentation
        /// cond : -
        /// desc : Gets or sets the variableRepresentation
        /// </summary>
        public VariableRepresentation VariableRepresentation
        {
            get
            {
                return _variableRepresentation;
            }
            set
            {
                _variableRepresentation = value;
            }
        }


        /// <summary>
        /// in   : - 
        /// out  : VariableNumber
        /// cond : -
        /// desc -  Return VariableNumber Representation 
        /// </summary>
        public VariableNumber Value
        {
            get
            {
                // The getter applies the same three position checks as the BaseNumber version, in
                // the same order, before any cast of an entry.
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
                
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));
                
                // A null entry returns null. Otherwise the target unit is assigned on the stored
                // VariableNumber, so the object kept in the list is changed as well.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull()) return null;
                ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number.TargetUnitOfMeasure = _uomTarget;
                return ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number;
                    
            }
            set
            {
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
                if (CurrentRowIndex < 0) ExceptionManager.Throw(new ApplicationException(Strings.NoCurrentRow));
                
                // Null is handed to SetInvalid before any unit check, so it never reaches
                // value.SourceUnitOfMeasure.
                if (null == value) { SetInvalid(); return; }

                if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture,
                                                                                                            Strings.InvalidUnitType,
                                                                                                            SourceUnitOfMeasure.UnitType.DomainID,
                                                                                                            value.SourceUnitOfMeasure.UnitType.DomainID)));

                // The first write creates the only entry, starting at the current row.
                if (0 == Values.Count) 
                { 
                    Values.Add(new VariableNumberValueIndex (CurrentRowIndex, value));
                    CurrentICValueIndex = 0;
                    return;
                }
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));
                // The null test short-circuits before Compare touches a null Number. An equal
                // value leaves the list untouched.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || (0 != ((VariableNumberValueIndex)Values[CurrentICValueIndex]).Number.Compare(value)))
                {
                    ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old entry still covers keep the old value.
                    if (ReplaceCurrentEntry(new VariableNumberValueIndex(CurrentRowIndex + 1, ((VariableNumberValueIndex)oldIndex).Number), new VariableNumberValueIndex(CurrentRowIndex, value)))
                    {
                        return;
                    }
                    // When ReplaceCurrentEntry returns false, the new entry follows the current
                    // one and becomes the current position.
                    Values.Insert(CurrentICValueIndex+1, new VariableNumberValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex += 1;
                }
            }
        }
		#endregion

		#region "ISpatialValueRepresentation Members"
        /// <summary>
        /// in   : -
        /// out  : representation
        /// cond : -
        /// desc : Gets the representation
        /// </summary>
        public Representation Representation
        {
            // Returns the same representation object that VariableRepresentation holds.
            get
            {
                return _variableRepresentation;
            }
        }

		#endregion

		#region "ISpatialValueUomNumber Members"
        /// <summary>
        /// in   : -
        /// out  : SourceUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the source measure type
        /// </summary>
        public UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomSource;
            }
            set
            {
                _uomSource = value;
            }
        }

        /// <summary>
        /// in   : -
        /// out  : TargetUnitOfMeasure
        /// cond : -
        /// desc : Gets/sets the target measure type
        /// </summary>
        public UnitOfMeasure TargetUnitOfMeasure
        {
            get
            {
                return _uomTarget;
            }
            set
            {
                _uomTarget = value;
            }
        }
		#endregion

		#region "ISpatialValueNumber Members"
		/// <summary>
        /// in   : -
        /// out  : Measure in target measure type                
        /// cond : -
        /// desc : Gets or sets the measure
        /// </summary>
        public INumber Number
        {
            get
            {
                return Value;
            }
            set
            {
                if (null != value) {
                    // The unit type is checked before a plain INumber is wrapped, so the error
                    // names the caller's unit type.
                    if (SourceUnitOfMeasure.UnitType != value.SourceUnitOfMeasure.UnitType) ExceptionManager.Throw(new ApplicationException(String.Format(CultureInfo.CurrentCulture,
                                                                                                                Strings.InvalidUnitType,
                                                                                                                SourceUnitOfMeasure.UnitType.DomainID,
                                                                                                                value.SourceUnitOfMeasure.UnitType.DomainID)));

                    // A non-VariableNumber is copied into a BaseNumber and wrapped with this
                    // instance's representation.
                    if (value is VariableNumber) this.Value = (VariableNumber)value;
                    else this.Value = new VariableNumber(VariableRepresentation, new BaseNumber(value.SourceValue,value.SourceUnitOfMeasure));
                } else
                    this.SetInvalid();
            }
        }

		#endregion

		#region "ISpatialValueType Members"

        /// <summary>
        /// in   : -
        /// out  : value
        /// cond : -
        /// desc : Gets or sets the value
        /// </summary>
        public IValueType ValueType
        {
            get
            {
                return Value;
            }

            set
            {
                if (null != value) 
                {
                    if (value is INumber)
                    {
                        // The check covers every INumber. A VariableNumber is checked a second
                        // time inside the Value setter.
                        if (SourceUnitOfMeasure.UnitType != ((INumber)value).SourceUnitOfMeasure.UnitType)
                            ExceptionManager.Throw(new ApplicationException(String.Format( CultureInfo.CurrentCulture,
                                                                                    Strings.InvalidUnitType,
                                                                                    SourceUnitOfMeasure.UnitType.DomainID,
                                                                                    ((INumber)value).SourceUnitOfMeasure.UnitType.DomainID)));
                    }

                    // The dispatch matches the column-backed class, so both accept the same
                    // inputs.
                    if (value is VariableNumber) Value = (VariableNumber)value;
                    else if (value is INumber) Value = new VariableNumber(VariableRepresentation, new BaseNumber(((INumber)value).SourceValue, ((INumber)value).SourceUnitOfMeasure));
                    else ExceptionManager.Throw(new ArgumentException(Strings.ExpectedVariableNumber,Strings.value)); 
                }
                else
                    SetInvalid();
            }
        }
        #endregion

		#region implementation
		#region "VariableNumberValue"
        /// <summary>
        /// One list entry: the row where this value starts plus the VariableNumber held from that
        /// row on. A null number marks a range without a value.
        /// </summary>
        internal class VariableNumberValueIndex : ValueIndex
        {
            private VariableNumber _number;

            internal VariableNumberValueIndex(int rowIndex, VariableNumber number) : 
                base(rowIndex)
            {
                _number = number;
            }

            public VariableNumber Number
            {
                get { return _number; }
            }

            /// <summary>
            /// Nullness is carried by the reference, the same as in BaseNumberValueIndex.
            /// </summary>
            public override bool IsNull()
            {
                return (null == Number);
            }
        }
		#endregion
        /// <summary>
        /// Supplies the base class with a VariableNumber entry that holds no number, starting at
        /// the current row.
        /// </summary>
        internal override ValueIndex GetNullValueIndex() { return new VariableNumberValueIndex(CurrentRowIndex, null); }

		#endregion
	}	// End of SpatialICValueRepresentationNumber class


    /// <summary>
    /// Defines an int32 value that can be querried or set in a DefShapeLayerBase table. 
    /// </summary>
    public class SpatialValueInt32 : ISpatialValueInt32
    {
        #region member fields
        /// <summary>
        /// Its Ordinal picks the cell of the layer's CurrentRow that Value reads and writes.
        /// </summary>
        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;
        #endregion

		#region constructors
		/// <summary>
        /// in   : dataColumn
        /// out  : -
        /// cond : -
        /// desc : Contructor
        /// </summary>
		/// <param name="spatialLayer">The parent DefShapeLayerBase</param>
        /// <param name="dataColumn">A column in the DefShapeLayerBase table</param>
		public SpatialValueInt32(DefShapeLayerBase spatialLayer, DataColumn dataColumn) 
		{
            // Both arguments are required because every member indexes the layer's CurrentRow by
            // the column ordinal.
            if (null == spatialLayer) ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
			if (null == dataColumn) ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));

			_dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
		}
		#endregion

		#region "ISpatialValueInt32 Members"
        /// <summary>
        /// in   : -
        /// out  : Int32
        /// cond : -
        /// desc : Gets or sets the int32
        /// </summary>
        public Int32 Value
        {

            get
            {
                // Convert.ToInt32 throws InvalidCastException on DBNull, so check IsValid first. A
                // stored double is rounded to even, so 2.5 gives 2. A string is parsed with
                // invariant digits.
                return Convert.ToInt32(_spatialLayer.CurrentRow[_dataColumn.Ordinal], NumberFormatInfo.InvariantInfo);
            }
            set
            {
                // The int is boxed into the cell as it is. Any conversion to the column's type is
                // left to the DataRow.
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }

        }
		#endregion
		/// <summary>
		/// Reports false only when the cell holds DBNull. This is the test to run before reading
		/// Value.
		/// </summary>
		public bool IsValid() { return !System.DBNull.Value.Equals(_spatialLayer.CurrentRow[_dataColumn.Ordinal]); }
		/// <summary>
		/// Writes DBNull, after which Value throws until a number is written again.
		/// </summary>
		public void SetInvalid() { _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value; }
	}

    /// <summary>
    /// Defines a byte value that can be querried or set in a DefShapeLayerBase table. 
    /// </summary>
    public class SpatialValueByte : ISpatialValueByte
    {
        #region member fields
        /// <summary>
        /// Its Ordinal picks the cell of the layer's CurrentRow that Value reads and writes.
        /// </summary>
        private DataColumn _dataColumn;
        private DefShapeLayerBase _spatialLayer;
        #endregion

		#region constructors
		/// <summary>
        /// in   : dataColumn
        /// out  : -
        /// cond : -
        /// desc : Contructor
        /// </summary>
		/// <param name="spatialLayer">The parent DefShapeLayerBase</param>
        /// <param name="dataColumn">A column in the DefShapeLayerBase table</param>
		public SpatialValueByte(DefShapeLayerBase spatialLayer, DataColumn dataColumn) 
		{
            // Both arguments are required because every member indexes the layer's CurrentRow by
            // the column ordinal.
            if (null == spatialLayer) ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
			if (null == dataColumn) ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));

			_dataColumn = dataColumn;
            _spatialLayer = spatialLayer;
		}
		#endregion

		#region "ISpatialValueByte Members"
        /// <summary>
        /// in   : -
        /// out  : Byte
        /// cond : -
        /// desc : Gets or sets the byte
        /// </summary>
        public byte Value
        {

            get
            {
                // Convert.ToByte needs a value from 0 to 255. A stored Int32 of 300 throws
                // OverflowException, and DBNull throws InvalidCastException.
                return Convert.ToByte(_spatialLayer.CurrentRow[_dataColumn.Ordinal], NumberFormatInfo.InvariantInfo);
            }
            set
            {
                // The byte is boxed into the cell. The column's type decides how the DataRow
                // stores it.
                _spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
            }

        }
		#endregion
		/// <summary>
		/// Reports false only when the cell holds DBNull. Check it before reading Value.
		/// </summary>
		public bool IsValid() { return !System.DBNull.Value.Equals(_spatialLayer.CurrentRow[_dataColumn.Ordinal]); }
		/// <summary>
		/// Writes DBNull, after which Value throws until a byte is written again.
		/// </summary>
		public void SetInvalid() { _spatialLayer.CurrentRow[_dataColumn.Ordinal] = System.DBNull.Value; }
	}   // End of SpatialValueByte class

	/// <summary>
	/// Defines an int32 value that is stored per row range in an IC value list.
	/// </summary>
	public class SpatialICValueInt32 : ICSpatialValue, ISpatialValueInt32
	{
		#region constructors
        /// <summary>
        /// in   : -
        /// out  : -
        /// cond : -
        /// desc : Contructor
        /// </summary>
        /// <param name="spatialLayer">The parent DefShapeLayerBase</param>
		public SpatialICValueInt32(DefShapeLayerBase spatialLayer) : base(spatialLayer)
		{}
		#endregion

		#region implementation
		#region "Int32Value"

        /// <summary>
        /// An Int32 cannot be null, so this entry carries an explicit null flag beside its number
        /// and its starting row.
        /// </summary>
        internal class Int32ValueIndex : ValueIndex
        {
            private Int32 _number;
            /// <summary>
            /// True only for entries made by the one-argument constructor.
            /// </summary>
            private bool  _isNull;

            internal Int32ValueIndex(int rowIndex, Int32 number) : 
                base(rowIndex)
            {
                RowIndex = rowIndex;
                _number = number;
                _isNull = false;
            }
            
            /// <summary>
            /// Builds an entry with no value. Its number is 0 so that reading it never fails, and
            /// IsNull is what tells it apart from a stored 0.
            /// </summary>
            internal Int32ValueIndex(int rowIndex) : 
                base(rowIndex)
            {
                RowIndex = rowIndex;
                _number = 0;
                _isNull = true;
            }

            public Int32 Number
            {
                get { return _number; }
            }

            public override bool IsNull()
            {
                return _isNull;
            }
        }


        /// <summary>
        /// in   : -
        /// out  : Int32
        /// cond : -
        /// desc : Gets our sets the number
        /// </summary>
        public Int32 Value
        {
            get
            {
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));

                // No null check is done here, so a range without a value reads as 0, the same as a
                // stored 0.
                return ((Int32ValueIndex)Values[CurrentICValueIndex]).Number;
            }
            set
            {
                if (SpatialLayer.CurrentShapeIndex != CurrentRowIndex) ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
                if (CurrentRowIndex < 0) ExceptionManager.Throw(new ApplicationException(Strings.NoCurrentRow));

                // The first write creates the only entry, starting at the current row.
                if (0 == Values.Count) 
                { 
                    Values.Add(new Int32ValueIndex(CurrentRowIndex, value));
                    CurrentICValueIndex = 0;
                    return;
                }
                if ((CurrentICValueIndex < 0) || (CurrentICValueIndex >= Values.Count)) ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
                if (CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex) ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));
                // A null entry always counts as different. Otherwise the ints are compared
                // directly, and an equal value changes nothing.
                if (((ValueIndex)Values[CurrentICValueIndex]).IsNull() || (((Int32ValueIndex)Values[CurrentICValueIndex]).Number != value))
                {
                    // The follow-on entry keeps the old entry's null flag. Copying its Number
                    // alone would turn a range without a value into a stored 0 from the next row
                    // on.
                    ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
                    // Later rows that the old entry still covers keep the old value.
                    if (ReplaceCurrentEntry(oldIndex.IsNull() ? new Int32ValueIndex(CurrentRowIndex + 1) : new Int32ValueIndex(CurrentRowIndex + 1, ((Int32ValueIndex)oldIndex).Number), new Int32ValueIndex(CurrentRowIndex, value)))
                    {
                        return;
                    }
                    // When ReplaceCurrentEntry returns false, the new value is inserted after the
                    // current entry and the position moves to it. For example, [(0, 5)] at row 3
                    // with value 7 becomes [(0, 5), (3, 7)].
                    Values.Insert(CurrentICValueIndex+1, new Int32ValueIndex( CurrentRowIndex,value));
                    CurrentICValueIndex += 1;
                }
            }
        }
		#endregion
        /// <summary>
        /// Supplies the base class with a null-flagged entry starting at the current row.
        /// </summary>
        internal override ValueIndex GetNullValueIndex() { return new Int32ValueIndex(CurrentRowIndex); }

		#endregion
	}   // End of SpatialICValueInt32 class
    
}

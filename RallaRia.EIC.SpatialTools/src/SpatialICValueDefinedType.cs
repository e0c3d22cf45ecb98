using System;

using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// Integrated Circuit implementation of a DefSpatialValueDefinedType
	/// </summary>
	public partial class SpatialICValueDefinedType : ICSpatialValue, ISpatialValueDefinedType
	{
		/// <summary>
		/// The representation of this value
		/// </summary>
		private DefinedRepresentation _representation;

		/// <summary>
		/// Constructor -- requires a parent shape layer and a representation (cannot be null)
		/// </summary>
		/// <param name="spatialLayer"></param>
		/// <param name="representation"></param>
		public SpatialICValueDefinedType(DefShapeLayerBase spatialLayer, DefinedRepresentation representation) : base(spatialLayer)
		{
			if(representation == null) throw new System.ArgumentNullException( SpatialTools.DefinedRepresentation );
			else _representation = representation;
		}

		/// <summary>
		/// Table implementation of a DefinedTypeValueIndex
		/// Same as ValueIndex, but has a getter for the value
		/// </summary>
		internal class DefinedTypeValueIndex : ValueIndex
		{
			/// <summary>
			/// The value of this defined type value index
			/// </summary>
			private DefinedTypeValue _value;

			/// <summary>
			/// Constructor/ requires a row index, and the value
			/// (new row index will be created for null values)
			/// </summary>
			/// <param name="rowIndex"></param>
			/// <param name="number"></param>
			internal DefinedTypeValueIndex(int rowIndex, DefinedTypeValue number) : base(rowIndex)
			{
				_value = number;
			}

			/// <summary>
			/// Getter for the value
			/// </summary>
			public DefinedTypeValue Value
			{
				get
				{
					return _value;
				}
			}

			/// <summary>
			/// Checks to see if this index is null
			/// </summary>
			/// <returns></returns>
			public override bool IsNull()
			{
				// An entry made by GetNullValueIndex holds a null value, which is what marks the
				// row as having no value.
				if( null == Value )
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// The value of this current row
		/// </summary>
		public RallaRia.RepresentationSystem.DefinedTypeValue Value
		{
			get
			{
				// The cursor of this value must be on the same row as the layer's shape cursor;
				// reading after moving only one of them throws.
				if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex) throw new ApplicationException(SpatialTools.RowIndexDoesntMatch);
				if(CurrentICValueIndex < 0 || CurrentICValueIndex >= Values.Count) throw new ApplicationException(SpatialTools.ICIndexOutOfRange);
				// An IC entry covers its own row and every later row until the next entry, so the
				// current row can never be before the entry's row.
				if(CurrentRowIndex < ((ValueIndex) Values[CurrentICValueIndex]).RowIndex) throw new ApplicationException(SpatialTools.IncorrectICRowIndex);
				return ((DefinedTypeValueIndex) Values[CurrentICValueIndex]).Value;
			}
			set
			{
				if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex) throw new ApplicationException(SpatialTools.RowIndexDoesntMatch);
				if(CurrentRowIndex < 0) throw new ApplicationException(SpatialTools.NoCurrentRow);
				// A null value is stored through SetInvalid rather than as an entry holding null.
				if(value == null) SetInvalid();
				else
				{
					// With no entries yet, the first value starts the list and the cursor points
					// at it.
					if(Values.Count == 0)
					{
						Values.Add( new DefinedTypeValueIndex( CurrentRowIndex, value ) );
						CurrentICValueIndex = 0;
					}
					else
					{
						if(CurrentICValueIndex < 0 || CurrentICValueIndex >= Values.Count) throw new ApplicationException(SpatialTools.ICIndexOutOfRange);
						if(CurrentRowIndex < ((ValueIndex) Values[CurrentICValueIndex]).RowIndex) throw new ApplicationException(SpatialTools.IncorrectICRowIndex);
						// A new entry is inserted only when the value changes, so a run of rows
						// with equal values shares one entry; equal values leave the list
						// untouched.
						if(((ValueIndex) Values[CurrentICValueIndex]).IsNull() || 
							(((DefinedTypeValueIndex) Values[CurrentICValueIndex]).Value).CompareTo( value ) != 0)
						{
							ValueIndex oldIndex = (ValueIndex) Values[CurrentICValueIndex];
							// Later rows that the old entry still covers keep the old value.
							if((CurrentICValueIndex + 1 < Values.Count ? ((ValueIndex) Values[CurrentICValueIndex + 1]).RowIndex : SpatialLayer.ShapeCount) > CurrentRowIndex + 1)
							{
								Values.Insert( CurrentICValueIndex + 1, new DefinedTypeValueIndex( CurrentRowIndex + 1, ((DefinedTypeValueIndex) oldIndex).Value ) );
							}
							if(oldIndex.RowIndex == CurrentRowIndex)
							{
								Values[CurrentICValueIndex] = new DefinedTypeValueIndex( CurrentRowIndex, value );
							}
							else
							{
								// Inserting right after the current entry keeps the list ordered by
								// row as long as rows are filled in order.
								Values.Insert( CurrentICValueIndex + 1, new DefinedTypeValueIndex( CurrentRowIndex, value ) );
								CurrentICValueIndex++;
							}
						}

					}
				}
			}
		}

		/// <summary>
		/// Getter for the representation of this value
		/// </summary>
		public RallaRia.RepresentationSystem.Representation Representation
		{
			get
			{
				return _representation;
			}
		}

		/// <summary>
		/// Getter and Setter for the ValueType of this value
		/// </summary>
		public IValueType ValueType
		{
			get
			{
				return Value;
			}
			set
			{
				// A null value type marks the row invalid; any type other than DefinedTypeValue is
				// rejected instead of converted.
				if(value != null)
				{
					if(value is DefinedTypeValue)
					{
						Value = (DefinedTypeValue) value;
					}
					else
					{
						throw new System.ArgumentException(SpatialTools.ExpectedDefinedTypeValue, SpatialTools.value);
					}
				}
				else
				{
					SetInvalid();
				}
			}
		}

		/// <summary>
		/// Abstract method Implementation
		/// Returns an DefinedTypeValueIndex for a null value
		/// </summary>
		/// <returns></returns>
		internal override ValueIndex GetNullValueIndex() { return new DefinedTypeValueIndex( CurrentRowIndex, null ); }

		/// <summary>
		/// Getter and setter for the defined representation of this value
		/// </summary>
		public RallaRia.RepresentationSystem.DefinedRepresentation DefinedRepresentation
		{
			get
			{
				return _representation;
			}
			set
			{
				// Unlike the constructor, this setter does not reject null.
				_representation = value;
			}
		}
	}
}

/*
 * Holds a DefinedTypeValue per row as a list of entries, each with a starting row index, together
 * with the representation it is shown in. Reads and writes go through the inherited bookmark
 * (CurrentRowIndex and CurrentICValueIndex), which must name the layer's current shape. A write of
 * a value that differs from the current entry either replaces that entry or inserts a new one
 * after it. A write of an equal value changes nothing.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	using System;
	using RallaRia.Exceptions;

	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;
	using RallaRia.RepresentationSystem;

	/// <summary>
	/// Encapsulates a <see cref="DefinedTypeValue"/> and its <see cref="DefinedRepresentation"/>
	/// as an <see cref="ISpatialValueDefinedType"/>.
	/// </summary>
	public class SpatialICValueDefinedType : ICSpatialValue, ISpatialValueDefinedType, ISpatialValueRepresentation, ISpatialValueType, ISpatialValue
	{
		private DefinedRepresentation _representation;
				
		public SpatialICValueDefinedType(DefShapeLayerBase spatialLayer,DefinedRepresentation representation)
			:base(spatialLayer)
		{
			if(representation == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.DefinedRepresentation));
			_representation = representation;
		}

		#region ISpatialValueDefinedType Members

		public DefinedRepresentation DefinedRepresentation
		{
			get {return _representation;}
			set {_representation = value;}
		}

		public DefinedTypeValue Value
		{
			// Before reading, the layer must be on the bookmarked row, the entry index must be in
			// range, and that row must not come before the entry's starting row. A null entry
			// yields null.
			get 
			{
				//check if deal with right row
				if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
					ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
				if(CurrentICValueIndex < 0 || CurrentICValueIndex >= Values.Count)
					ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
				if(CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
					ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));
				return ((DefinedTypeValueIndex)Values[CurrentICValueIndex]).Value;
			}
			set
			{
				//check if deal with right row
				if(SpatialLayer.CurrentShapeIndex != CurrentRowIndex)
					ExceptionManager.Throw(new ApplicationException(Strings.RowIndexDoesntMatch));
				if(CurrentRowIndex < 0)
					ExceptionManager.Throw(new ApplicationException(Strings.NoCurrentRow));
				// A null value marks the row invalid and stores nothing.
				if(value == null)
				{
					SetInvalid();
					return;
				}
				// The first value written creates the only entry, starting at the current row.
				if(Values.Count == 0)
				{
					Values.Add(new DefinedTypeValueIndex(CurrentRowIndex,value));
					CurrentICValueIndex = 0;
					return;
				}
				if(CurrentICValueIndex < 0 || CurrentICValueIndex >= Values.Count)
					ExceptionManager.Throw(new ApplicationException(Strings.ICIndexOutOfRange));
				if(CurrentRowIndex < ((ValueIndex)Values[CurrentICValueIndex]).RowIndex)
					ExceptionManager.Throw(new ApplicationException(Strings.IncorrectICRowIndex));
				//only if new value is different, add new value
				if(((ValueIndex)Values[CurrentICValueIndex]).IsNull() || ((DefinedTypeValueIndex)Values[CurrentICValueIndex]).Value.CompareTo(value) != 0)
				{
					// Example: there is one entry (row 0, A), the current row is 3 and B is
					// written. ReplaceCurrentEntry is offered (row 4, A) and (row 3, B). If it
					// declines, (row 3, B) goes in at index 1 and the entry index moves to 1.
					ValueIndex oldIndex = (ValueIndex)Values[CurrentICValueIndex];
					// Later rows that the old entry still covers keep the old value.
					if(ReplaceCurrentEntry(new DefinedTypeValueIndex(CurrentRowIndex + 1, ((DefinedTypeValueIndex)oldIndex).Value), new DefinedTypeValueIndex(CurrentRowIndex, value)))
						return;
					Values.Insert(CurrentICValueIndex+1,
						new DefinedTypeValueIndex(CurrentRowIndex,value));
					CurrentICValueIndex++;
				}
			}
		}

		#endregion

		#region ISpatialValueRepresentation Members

		public Representation Representation
		{
			get { return _representation;}
		}
		#endregion

		#region ISpatialValueType Members

		public IValueType ValueType
		{
			get 
			{ 
				return Value;
			}
			set
			{
				// A DefinedTypeValue goes through the Value setter, any other type throws, and
				// null invalidates.
				if (value != null) 
				{
					if (value is DefinedTypeValue)
					{
						Value = (DefinedTypeValue)value;
						return;
					}
					ExceptionManager.Throw(new ArgumentException(Strings.ExpectedDefinedTypeValue, Strings.value));
					return;
				}
				SetInvalid();
			}
		}
		#endregion

		#region ICSpatialValue implementation

		/// <summary>
		/// Gives the current row an entry whose IsNull is true.
		/// </summary>
		internal override ValueIndex GetNullValueIndex()
		{
			return new DefinedTypeValueIndex(CurrentRowIndex,null);
		}

		internal class DefinedTypeValueIndex : ValueIndex
		{
			private DefinedTypeValue _value;
			
			internal DefinedTypeValueIndex(int rowIndex,DefinedTypeValue number)
				:base(rowIndex)
			{
				_value = number;
			}


			public DefinedTypeValue Value
			{
				get { return _value; }
			}

			public override bool IsNull()
			{
				return null == Value;
			}
		}
		#endregion
	}
}

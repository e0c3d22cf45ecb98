/*
 * Exposes a DefinedTypeValue stored in one column of the layer's current row, found by ordinal,
 * together with the representation it is shown in. Writing a non-null value also replaces the held
 * representation with the value's own. Writing null stores DBNull, which IsValid reports as
 * invalid. GetValueAt reads any row by column name without moving the current row.
 */
namespace RallaRia.SpatialII.DefaultImplementation
{
	using System;
	using RallaRia.Exceptions;
	using RallaRia.UnitSystem;
	using RallaRia.GISGeneral.Interfaces;
	using RallaRia.RepresentationSystem;
	using System.Data;

	/// <summary>
	/// Provides the default implementation for a spatial value
	/// modeling a <see cref="DefinedTypeValue"/>.
	/// </summary>
	public class SpatialValueDefinedType : ISpatialValueDefinedType, ISpatialValueRepresentation, ISpatialValueType, ISpatialValue
	{
		private DataColumn _dataColumn;
		private DefShapeLayerBase _spatialLayer;
		private DefinedRepresentation _definedRepresentation;

		public SpatialValueDefinedType(DefShapeLayerBase spatialLayer,DataColumn dataColumn, 
			DefinedRepresentation definedRepresentation)
		{
			if(spatialLayer == null)
				ExceptionManager.Throw(new ArgumentException(Strings.SpatialLayer));
			if(dataColumn == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.DataColumn));
			if(definedRepresentation == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.DefinedRepresentation));
			_dataColumn		= dataColumn;
			_spatialLayer	= spatialLayer;
			_definedRepresentation = definedRepresentation;
		}
	
		#region ISpatialValueDefinedType Members

		public DefinedRepresentation DefinedRepresentation
		{
			get { return _definedRepresentation; }
			set { _definedRepresentation = value;}
			
		}

		public DefinedTypeValue Value
		{
			get 
			{
			
				// The as cast turns DBNull, or an object of another type, into null instead of
				// throwing.
				return _spatialLayer.CurrentRow[_dataColumn.Ordinal] as DefinedTypeValue;
			}
			set
			{
			
				if (value != null)
				{
					// If the value's representation is not a DefinedRepresentation, the cast
					// stores null here, although the constructor rejects a null representation.
					DefinedRepresentation = value.Representation as DefinedRepresentation;
					_spatialLayer.CurrentRow[_dataColumn.Ordinal] = value;
					return;
				}
				SetInvalid();
			}
		}

		#endregion
		
		#region ISpatialValueRepresentation Members

		public Representation Representation
		{
			get { return _definedRepresentation;}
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
				if (value != null) 
				{
					if (value is DefinedTypeValue)
					{
						Value = (DefinedTypeValue)value;
						return;
					}
					// Only DefinedTypeValue is accepted. A null argument invalidates the cell
					// instead.
					ExceptionManager.Throw(new ArgumentException(Strings.ExpectedDefinedTypeValue, Strings.value));
					return;
				}
				SetInvalid();
			}
		}

		#endregion
		
		#region ISpatialValue Members

		public bool IsValid()
		{
			return !(DBNull.Value == _spatialLayer.CurrentRow[_dataColumn.Ordinal]);
		}
		
		public void SetInvalid()
		{
			_spatialLayer.CurrentRow[_dataColumn.Ordinal] = DBNull.Value;
		}

		public DefinedTypeValue GetValueAt(int row)
		{
			// The row index is handed to the layer as is. Any cell that is not a DefinedTypeValue
			// comes back as null.
			return _spatialLayer.GetValueAt(row, _dataColumn.ColumnName) as DefinedTypeValue;
		}

		#endregion
	}
}

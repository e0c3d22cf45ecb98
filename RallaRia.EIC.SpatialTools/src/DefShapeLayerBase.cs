using System;
using System.Data;
using RallaRia.VALVIDEX.SpatialTools.Interfaces;
using RallaRia.UnitSystem;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
	/// <summary>
	/// Summary description for ShapesLayerBase.
	/// </summary>
	public abstract class DefShapeLayerBase : ISpatialLayerSpatialValueCreator, ISpatiallyProjected
	{
		/// <summary>
		/// The source projection of this shape layer
		/// </summary>
		private SpatialProjection _sourceProjection;

		/// <summary>
		/// Integrated Circuit of a shape
		/// All of the shape information in the form of a DataTable
		/// </summary>
		internal DataTable _dtTable;
		
		/// <summary>
		/// The current shape in an iteration
		/// </summary>
		private DataRow _currentRow;
		
		/// <summary>
		/// The current SourceUnitOfMeasure
		/// Unit of measure for the data to be passed into the shape layer (before conversion)
		/// </summary>
		private UnitOfMeasure _uomSource;

		/// <summary>
		/// The current TargetUnitOfMeasure
		/// Unit of measure for the user -- all information will then be converted into this unit of measure
		/// before returning from any class
		/// </summary>
		private UnitOfMeasure _uomTarget;

		/// <summary>
		/// Current position of the shape cursor
		/// </summary>
		private int _currentRowIndex = -1;

		/// <summary>
		/// ArrayList that contains all of the created spatial value arrays
		/// </summary>
		private System.Collections.ArrayList _spatialValues = new System.Collections.ArrayList();

		/// <summary>
		/// Constructor -- Requires a SourceUnitOfMeasure and a TargetUnitOfMeasure
		/// If either of these requirements are null, an ArgumentNullException is thrown
		/// Other base classes are visible, and thus must supply their own constructors to be isntantiable
		/// </summary>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		public DefShapeLayerBase(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if(uomSource == null) throw new ArgumentNullException(SpatialTools.SourceUnitOfMeasure);
			else _uomSource = uomSource;
			if(uomTarget == null) throw new ArgumentNullException(SpatialTools.TargetUnitOfMeasure);
			else _uomTarget = uomTarget;
			// Every shape is one row of this table, and each plain attribute added later becomes
			// another column in it.
			_dtTable = new DataTable("LogData");
			ResetShapeCursor();
		}

		/// <summary>
		/// Getter for current data row
		/// </summary>
		internal DataRow CurrentRow
		{
			get
			{
				return _currentRow;
			}	
		}

		/// <summary>
		/// Getter for new data row
		/// </summary>
		/// <returns></returns>
		internal DataRow NewRow()
		{
			return _dtTable.NewRow();
		}

		/// <summary>
		/// Internal method for adding a table
		/// </summary>
		/// <param name="columnName"></param>
		/// <param name="type"></param>
		/// <returns></returns>
		internal DataColumn AddColumn(string columnName, Type type)
		{
			if(columnName == null) throw new ArgumentNullException(SpatialTools.ColumnName);
			DataColumn c = _dtTable.Columns.Add(columnName,type);
			return c;
		}

		/// <summary>
		/// Internal method for adding a row.
		/// </summary>
		/// <param name="row"></param>
		internal void AddRow(DataRow row)
		{
			if(row == null) throw new ArgumentNullException(SpatialTools.DataRow);
			_dtTable.Rows.Add(row);
			// A new row becomes current at once, so values can be written to the new shape without
			// moving the cursor.
			_currentRow = row;
			_currentRowIndex = _dtTable.Rows.Count -1;
			// for any shape value currently added
			foreach(ISpatialValue shapeValue in _spatialValues)
			{
				// add a row
				ICSpatialValue val = shapeValue as ICSpatialValue;
				// Only IC values keep their own per-row lists and need to be told about the new
				// row; column values live in the table row.
				if(val != null)
				{
					val.NewRow();
				}
			}
		}

		/// <summary>
		/// Getter for the Extent of this layer
		/// </summary>
		public ISpatialExtent Extent
		{
			get
			{
				ISpatialExtent ext = new DefSpatialExtent();
				SpatialExtentOperator e = new SpatialExtentOperator(ext);
				// Computing the extent runs the shape cursor to the end, then puts it back where
				// it was.
				DefShapeLayerBookmark bookmark = new DefShapeLayerBookmark(this, _currentRowIndex, _currentRow, _spatialValues);
				try
				{
					ResetShapeCursor();
					while(MoveToNextShape())
					{
						e.Extend( CurrentShape.Extent );
					}
				}
				finally
				{
					bookmark.Restore();
				}
				return ext;
			}
		}

		/// <summary>
		/// Getter for Current ShapeIndex
		/// </summary>
		internal int CurrentShapeIndex
		{
			get
			{
				return _currentRowIndex;
			}
		}

		/// <summary>
		/// Getter for the Source UnitOfMeasure
		/// </summary>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return _uomSource;
			}
		}

		/// <summary>
		/// Getter for the Target UnitOfMeasure
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get
			{
				return _uomTarget;
			}
		}

		/// <summary>
		/// Begins an update cycle on the shape layer.
		/// It is recommended that this is used anytime a bulk addition of data is expected
		/// </summary>
		public void BeginUpdate()
		{
			// BeginLoadData turns off notifications, index upkeep and constraints until EndUpdate,
			// so the two calls must be paired.
			_dtTable.BeginLoadData();
		}
		/// <summary>
		/// Ends an update cycle on the shape layer
		/// </summary>
		public void EndUpdate()
		{
			_dtTable.EndLoadData();
		}

		/// <summary>
		/// Returns the value at a particular row and column
		/// Should rarely be necessary, should only be used by a friend implementation (see SpatialValueDouble
		/// </summary>
		/// <param name="row"></param>
		/// <param name="column"></param>
		/// <returns></returns>
		internal object GetValueAt(int row, string column)
		{
			return _dtTable.Rows[row][column];
		}

		/// <summary>
		/// Getter for the current shape
		/// An abstract getter, must be implemented in child class
		/// </summary>
		public abstract IShape CurrentShape
		{
			get;
		}

		/// <summary>
		/// Returns a new shape 
		/// Abstract method, must be implemented in child class
		/// </summary>
		public abstract IShape NewShape();
		
		/// <summary>
		/// Getter for the number of shapes
		/// </summary>
		public virtual long ShapeCount
		{
			get
			{
				return _dtTable.Rows.Count;
			}
		}

		/// <summary>
		/// Getter and Setter for the SourceProjection property
		/// </summary>
		public SpatialProjection SourceProjection
		{
			get
			{
				return _sourceProjection;
			}
			set
			{
				_sourceProjection = value;
			}
		}

		/// <summary>
		/// Private column increment -- used to prevent collisions in integrated circuits
		/// </summary>
		private static int _currentColumnIndex = 1;

		/// <summary>
		/// Returns a new ISpatialValueDouble
		/// </summary>
		/// <returns></returns>
		public ISpatialValueDouble AddSpatialValueDouble()
		{
			// The name is formatted with the invariant culture so it never depends on the current
			// culture.
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(double));
			SpatialValueDouble val = new SpatialValueDouble( this, c);
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new byte[]
		/// </summary>
		/// <returns></returns>
		public ISpatialValueByteArray AddSpatialvalueByteArray()
		{
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(byte[]));
			SpatialValueByteArray val = new SpatialValueByteArray( this, c);
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueNumber
		/// </summary>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		/// <returns></returns>
		public ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			// check vital parameters
			if(uomSource == null) throw new System.ArgumentNullException( SpatialTools.SourceUnitOfMeasure );
			if(uomTarget == null) throw new System.ArgumentNullException( SpatialTools.TargetUnitOfMeasure );
            
			// create a column and a new ValueIndices ArrayList for that column
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(BaseNumber));
			SpatialValueNumber val = new SpatialValueNumber( this, c, uomSource, uomTarget );
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueNumber that has a non all occupying Integrated Circuit
		/// </summary>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		/// <returns></returns>
		public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			// check vital parameters
			if(uomSource == null) throw new System.ArgumentNullException( SpatialTools.SourceUnitOfMeasure );
			if(uomTarget == null) throw new System.ArgumentNullException( SpatialTools.TargetUnitOfMeasure );

			// IC values get no table column; they keep a list of value entries that change only
			// where the value changes.
			SpatialICValueNumber val = new SpatialICValueNumber( this, uomSource, uomTarget );
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueRepresentationNumber
		/// </summary>
		/// <param name="variableRepresentation"></param>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		/// <returns></returns>
		public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation variableRepresentation,
			UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			// check vital parameters
			if(uomSource == null) throw new System.ArgumentNullException( SpatialTools.SourceUnitOfMeasure );
			if(uomTarget == null) throw new System.ArgumentNullException( SpatialTools.TargetUnitOfMeasure );
			if(variableRepresentation == null) throw new System.ArgumentNullException( SpatialTools.VariableRepresentation );
			
			// create a column and a new ValueIndices ArrayList for that column
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(VariableNumber));
			SpatialValueVariableNumber val = new SpatialValueVariableNumber( this, c, variableRepresentation, uomSource, uomTarget );
			_spatialValues.Add(val);
			return val;
		}
        
		/// <summary>
		/// Returns a new ISpatialValueRepresentationNumber that has a non all occupying Integrated Circuit
		/// </summary>
		/// <param name="variableRepresentation"></param>
		/// <param name="uomSource"></param>
		/// <param name="uomTarget"></param>
		/// <returns></returns>
		public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(
			VariableRepresentation variableRepresentation,
			UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			// check vital parameters
			if(variableRepresentation == null) throw new System.ArgumentNullException( SpatialTools.VariableRepresentation );
			if(uomSource == null) throw new System.ArgumentNullException( SpatialTools.SourceUnitOfMeasure );
			if(uomTarget == null) throw new System.ArgumentNullException( SpatialTools.TargetUnitOfMeasure );

			SpatialICValueRepresentationNumber val = 
				new SpatialICValueRepresentationNumber( this, 
				variableRepresentation, uomSource, uomTarget );
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueDefinedType
		/// </summary>
		/// <param name="definedRepresentation"></param>
		/// <returns></returns>
		public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation definedRepresentation)
		{
			// check vital parameters
			if(definedRepresentation == null) throw new System.ArgumentNullException( SpatialTools.DefinedRepresentation );
			// create a column and a new ValueIndices ArrayList for that column
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(DefinedTypeValue));
            SpatialValueDefinedType val = new SpatialValueDefinedType( this, c, definedRepresentation );
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueDefinedType that has a non all occupying integratedCircuit
		/// </summary>
		/// <param name="representation"></param>
		/// <returns></returns>
		public ISpatialValueDefinedType AddSpatialICValueDefinedType(
			DefinedRepresentation representation)
		{
			// check vital parameters
			if(representation == null) throw new System.ArgumentNullException( SpatialTools.DefinedRepresentation );
			SpatialICValueDefinedType val = new SpatialICValueDefinedType( this, representation );
			_spatialValues.Add(val);
			return val;
		}
		
		/// <summary>
		/// Returns a new ISpatialValueInt32
		/// </summary>
		/// <returns></returns>
		public ISpatialValueInt32 AddSpatialValueInt32()
		{
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(Int32));
			SpatialValueInt32 val = new SpatialValueInt32( this, c);
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueByte
		/// </summary>
		/// <returns></returns>
		public ISpatialValueByte AddSpatialValueByte()
		{
			// Byte values are stored in an Int32 column.
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(Int32));
			SpatialValueByte val = new SpatialValueByte( this, c);
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueInt32 this is a non all occupying integrated circuit
		/// </summary>
		/// <returns></returns>
		public ISpatialValueInt32 AddSpatialICValueInt32()
		{
			SpatialICValueInt32 val = new SpatialICValueInt32( this );
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Returns a new ISpatialValueBool
		/// </summary>
		/// <returns></returns>
		public ISpatialValueBool AddSpatialValueBool()
		{
			DataColumn c = _dtTable.Columns.Add(string.Format(System.Globalization.CultureInfo.InvariantCulture.NumberFormat,"c{0}", _currentColumnIndex++), typeof(Boolean));
			SpatialValueBool val = new SpatialValueBool( this, c);
			_spatialValues.Add(val);
			return val;
		}

		/// <summary>
		/// Resets the position of the shape cursor
		/// </summary>
		public void ResetShapeCursor()
		{
			_currentRowIndex = -1;
			_currentRow = null;
			// resets all of the shape value cursors as well
			foreach(ISpatialValue shapeValue in _spatialValues)
			{
				ICSpatialValue val = shapeValue as ICSpatialValue;
				if(val != null)
				{
					val.ResetRow();
				}
			}
		
		}

		/// <summary>
		/// Moves the shape cursor one position
		/// </summary>
		/// <returns></returns>
		public bool MoveToNextShape()
		{
			// The index can pass the last row; it is still advanced so IC values move in step, and
			// false is returned.
			_currentRowIndex++;
			
			if(_currentRowIndex < _dtTable.Rows.Count) 
			{
				_currentRow = _dtTable.Rows[_currentRowIndex];
			}
			else
			{
				// Past the last row there is no current row, so CurrentShape must not be read.
				_currentRow = null;
			}
			
			// move all of the shape values move one shape
			foreach(ISpatialValue shapeValue in _spatialValues)
			{
				ICSpatialValue val = shapeValue as ICSpatialValue;
				if(val != null)
				{
					val.MoveToNextRow();
				}
			}
			return _dtTable.Rows.Count > _currentRowIndex;
		}

		/// <summary>
		/// Helper class that supplies a bookmark for the shape layer
		/// Allows the user to bookmark a position in the shape layer, and return to it later
		/// </summary>
		private class DefShapeLayerBookmark : ISpatialShapeLayerBookmark
		{
			/// <summary>
			/// The bookmarked row
			/// </summary>
			private DataRow _bookmarkedRow;
			
			/// <summary>
			/// The bookmarked row index
			/// </summary>
			private int _bookmarkedRowIndex = -1;

			/// <summary>
			/// Arraylist that contains all of the bookmarked spatial values
			/// </summary>
			private System.Collections.ArrayList _spatialValueBookmarks;
			
			/// <summary>
			/// Parent of this bookmark
			/// </summary>
			private DefShapeLayerBase _parent;

			/// <summary>
			/// Constructor -- requires the parent, the current row, the current rowindex,
			/// and the Spatial Values currenlty associated with the current parent
			/// A parent is required by use of the internal privacy
			/// </summary>
			/// <param name="parent"></param>
			/// <param name="currentRowIndex"></param>
			/// <param name="currentRow"></param>
			/// <param name="spatialValues"></param>
			public DefShapeLayerBookmark(DefShapeLayerBase parent, int currentRowIndex, DataRow currentRow, System.Collections.ArrayList spatialValues)
			{
				_parent = parent;
				_bookmarkedRow = currentRow;
				_bookmarkedRowIndex = currentRowIndex;
				// Only IC values are recorded; column values need no bookmark because they are
				// read from the restored row.
				_spatialValueBookmarks = new System.Collections.ArrayList(spatialValues.Count);
				foreach(ISpatialValue sval in spatialValues)
				{
					ICSpatialValue val = sval as ICSpatialValue;
					if(val != null)
					{
						// Each IC value stores its own position, so restoring must put every value
						// back as well as the layer row.
						_spatialValueBookmarks.Add( new SpatialValueBookmarkEntry(val, val.GetBookmark()) );
					}
				}
			}
			
			/// <summary>
			/// This is how we 'return to' the bookmark
			/// Basically, this just restores whatever was bookmarked
			/// </summary>
			public void Restore()
			{
				// Restore sets the fields directly and does not check that the row is still in the
				// table.
				_parent._currentRow = _bookmarkedRow;
				_parent._currentRowIndex = _bookmarkedRowIndex;
				foreach(SpatialValueBookmarkEntry entry in _spatialValueBookmarks)
				{
					entry.DefSpatialValue.RestoreBookmark( entry.DefSpatialValueBookmark );
				}
			}

			/// <summary>
			/// Struct helper that links a SpatialValue to its SpatialValueBookmark
			/// </summary>
			private struct SpatialValueBookmarkEntry
			{
				public ICSpatialValue DefSpatialValue;
				public DefSpatialValueBookmark DefSpatialValueBookmark;

				public SpatialValueBookmarkEntry(ICSpatialValue defSpatialValue, DefSpatialValueBookmark bookmark)
				{
					DefSpatialValue = defSpatialValue;
					DefSpatialValueBookmark = bookmark;
				}
			}
		}
	}
}

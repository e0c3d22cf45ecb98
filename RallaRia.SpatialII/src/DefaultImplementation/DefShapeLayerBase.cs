/*
 * Keeps the shapes of a layer as rows of an in-memory DataTable. Subclasses add the columns that
 * hold geometry, and each AddSpatialValue... method adds one more column per attribute value. A
 * single forward cursor, made of a row index and the current row, walks the rows.
 * ResetShapeCursor, MoveToNextShape and AddRow move that cursor and pass the same move on to every
 * registered child value that implements ICSpatialValue. A nested bookmark class captures the
 * cursor and the children's own bookmarks, so code such as Extent can walk all shapes and then put
 * the caller's position back. The units of measure and the source projection are only stored and
 * returned here.
 */
using System;
using System.Data;
using System.Collections;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.Exceptions;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.GISGeneral;
using RallaRia.SpatialUtilities;
using System.Globalization;
using Strings=RallaRia.GISGeneral.Interfaces.Strings;

namespace RallaRia.SpatialII.DefaultImplementation
{
	#region DefShapeLayerBase
	/// <summary>
	/// Base class for layers of shapes (points, lines or polygons).
	/// </summary>
	public abstract class DefShapeLayerBase : ISpatialLayerSpatialValueCreator, ISpatialShapeLayerBookmarkable, ISpatiallyProjected
	{
		#region shape layer initialization
		/// <summary>
		/// Both units are required. After validation the empty table is created and the cursor is
		/// put in its before-first state. _spatialValues is still empty at that point, so no child
		/// is signalled.
		/// </summary>
		public DefShapeLayerBase(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if (uomSource == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.SourceUnitOfMeasure));

			if (uomTarget == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.TargetUnitOfMeasure));

			_uomSource = uomSource;
			_uomTarget = uomTarget;
			_dtTable = new DataTable("LogData");
			ResetShapeCursor();
		}

		private DataTable _dtTable;
		private DataRow _currentRow;
		/// <summary>
		/// The index is -1 before the first MoveToNextShape and a row position while on a shape.
		/// Once the cursor has run past the end it is Rows.Count or more. In the first and last
		/// cases _currentRow is null.
		/// </summary>
		private int _currentRowIndex = -1;
		// Contains a list of all child spatial values
		private ArrayList _spatialValues = new ArrayList();
		#endregion

		#region attributes
		/// <summary>
		/// Subclasses read the row under the cursor here; null means the cursor is before the first
		/// shape or past the last.
		/// </summary>
		internal DataRow CurrentRow
		{
			get { return _currentRow; }
		}

		/// <summary>
		/// The row gets the table's current schema but is not part of the table until AddRow is
		/// called with it.
		/// </summary>
		internal DataRow NewRow()
		{
			return _dtTable.NewRow();
		}

		internal DataColumn AddColumn(string columnName, Type type)
		{
			if (columnName == null) 
				ExceptionManager.Throw(new ArgumentNullException(Strings.ColumnName));

			return _dtTable.Columns.Add(columnName,type);
		}

		/// <summary>
		/// Appending a row also moves the cursor onto it, so a caller walking shapes has to
		/// bookmark first to keep its place. Example: with three rows present, the new row becomes
		/// index 3 and CurrentShapeIndex returns 3.
		/// </summary>
		internal void AddRow(DataRow row)
		{
			if (row == null)
				ExceptionManager.Throw(new ArgumentNullException(Strings.DataRow));
				
			_dtTable.Rows.Add(row);
			_currentRow = row;
			_currentRowIndex = _dtTable.Rows.Count-1;

			// Signal child SpatialValues that a new shape has been added.
			ICSpatialValue sv;
			// Only children that implement ICSpatialValue receive the signal; the as cast yields
			// null for the others, and they are skipped.
			foreach (ISpatialValue icSV in _spatialValues)
			{
				sv = icSV as ICSpatialValue;

				if (sv != null)
					sv.NewRow();
			}
		}

		/// <summary>
		/// Returns an <c>ISpatialExtent</c> based upon the shapes in the layer.
		///
		/// <para>The returned extent is in the layers <c>SourceUnitOfMeasure</c>.</para>
		/// </summary>
		public ISpatialExtent Extent
		{
			// Walking the shapes moves the layer cursor, so the cursor is bookmarked first and
			// restored to where the caller had it before returning.
			get
			{
				ISpatialExtent extent = new DefSpatialExtent();
				SpatialExtentOperator extentOp = new SpatialExtentOperator(extent);

				ISpatialShapeLayerBookmark bookmark = GetBookmark();
				ResetShapeCursor();

				// On an empty layer the loop never runs, so the extent comes back as
				// DefSpatialExtent's parameterless constructor left it.
				while (MoveToNextShape())
				{
					extentOp.Extend(CurrentShape.Extent);
				}

				bookmark.Restore();
				return extent;
			}
		}

		internal int CurrentShapeIndex
		{
			get { return _currentRowIndex; }
		}
		#endregion

		#region ISpatialLayer members

		/// <summary>
		/// Get the SourceUnitOfMeasure.
		/// </summary>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _uomSource; }
		}

		/// <summary>
		/// Get the TargetUnitOfMeasure.
		/// </summary>
		public UnitOfMeasure TargetUnitOfMeasure
		{
			get { return _uomTarget; }
		}

		/// <summary>
		/// Gets the number of shapes in the layer.
		/// </summary>
		/// <value>An <c>System.Int64</c> containing the number of shapes in the layer.</value>
		public virtual long ShapeCount
		{
			// Counts every row in the table, including rows added through NewShape; the cursor
			// position has no effect on it.
			get { return (long) _dtTable.Rows.Count; }
		}

		/// <summary>
		/// Gets or sets the source projection system.
		/// </summary>
		/// <value>An <c>RallaRia.SpatialUtilities.SpatialProjection</c> containing
		/// the source projection system.</value>
		public SpatialProjection SourceProjection
		{
			get{ return _sourceProjection; }
			set{ _sourceProjection = value; }
		}
		#endregion

		#region ISpatialLayerSpatialValueCreator members
		/// <summary>
		/// Rows that already exist get the new column's default value, DBNull, until the value is
		/// written for them.
		/// </summary>
		public ISpatialValueDouble AddSpatialValueDouble()
		{
			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columName = "c{0}";
			// The name comes from the static counter and is formatted with the invariant culture,
			// so the digits do not depend on the current culture. Example: a counter of 4 yields
			// column c4 and leaves the counter at 5. The counter is shared by all layers, so one
			// layer's value columns need not start at c1 or be consecutive.
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columName, _currentColumnIndex++), typeof(double));
			
			SpatialValueDouble spatialValue = new SpatialValueDouble(this, dataColumn);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		/// <summary>
		/// Adds a <see cref="ISpatialValueByteArray"/> to this layer.
		/// </summary>
		public ISpatialValueByteArray AddSpatialvalueByteArray()
		{
			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columName, 
				_currentColumnIndex++), typeof(byte[]));
			
			SpatialValueByteArray spatialValue = new SpatialValueByteArray(this, dataColumn);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		/// <summary>
		/// Follows the same column pattern as AddSpatialValueDouble, but the column holds
		/// BaseNumber objects and the returned value also carries the two units.
		/// </summary>
		public ISpatialValueNumber AddSpatialValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if (uomSource == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.SourceUnitOfMeasure));

			if (uomTarget == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.TargetUnitOfMeasure));

			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columnName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columnName,
				_currentColumnIndex++), typeof(BaseNumber));
			
			SpatialValueNumber spatialValue = new SpatialValueNumber(this, dataColumn, uomSource,uomTarget);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		/// <summary>
		/// Unlike AddSpatialValue, no table column is created. The value is built from the layer
		/// and the two units only, and it is reached through _spatialValues, which the cursor
		/// methods iterate.
		/// </summary>
		public ISpatialValueNumber AddSpatialICValue(UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if (uomSource == null) ExceptionManager.Throw(
									   new ArgumentNullException(Strings.SourceUnitOfMeasure));

			if (uomTarget == null) ExceptionManager.Throw(
									   new ArgumentNullException(Strings.TargetUnitOfMeasure));

			SpatialICValueNumber spatialValue = new SpatialICValueNumber(this, uomSource, uomTarget);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}
        
		/// <summary>
		/// Adds a column of VariableNumber objects and binds the returned value to the given
		/// representation as well as to the two units.
		/// </summary>
		public ISpatialValueRepresentationNumber AddSpatialValueRepresentationNumber(VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if (uomSource == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.SourceUnitOfMeasure));

			if (uomTarget == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.TargetUnitOfMeasure));

			if (variableRepresentation == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.VariableRepresentation));

			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columnName = "c{0}";			
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columnName,
														  _currentColumnIndex++), typeof(VariableNumber));
			SpatialValueVariableNumber spatialValue = new SpatialValueVariableNumber(this, dataColumn, variableRepresentation, uomSource, uomTarget);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		/// <summary>
		/// Column-free counterpart of AddSpatialValueRepresentationNumber. It checks the
		/// representation before the units, so with several null arguments the reported parameter
		/// name differs from the column-based version.
		/// </summary>
		public ISpatialValueRepresentationNumber AddSpatialICValueRepresentationNumber(VariableRepresentation variableRepresentation, UnitOfMeasure uomSource, UnitOfMeasure uomTarget)
		{
			if (variableRepresentation == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.VariableRepresentation));

			if (uomSource == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.SourceUnitOfMeasure));

			if (uomTarget == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.TargetUnitOfMeasure));

			SpatialICValueRepresentationNumber spatialValue = new SpatialICValueRepresentationNumber(this, variableRepresentation, uomSource, uomTarget);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		public ISpatialValueDefinedType AddSpatialValueDefinedType(DefinedRepresentation definedRepresentation)
		{
			if (definedRepresentation == null) ExceptionManager.Throw(
				new ArgumentNullException(Strings.DefinedRepresentation));

			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columnName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columnName,
														  _currentColumnIndex++), typeof(DefinedTypeValue));
			SpatialValueDefinedType spatialValue = new SpatialValueDefinedType(this, dataColumn,definedRepresentation);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}
		
		/// <summary>
		/// Column-free counterpart of AddSpatialValueDefinedType; only the layer and the
		/// representation are passed to the value.
		/// </summary>
		public ISpatialValueDefinedType AddSpatialICValueDefinedType(DefinedRepresentation representation)
		{
			if (representation == null) ExceptionManager.Throw(
			  new ArgumentNullException(Strings.DefinedRepresentation));

			SpatialICValueDefinedType spatialValue = new SpatialICValueDefinedType(this, representation);
			_spatialValues.Add(spatialValue);
			return spatialValue;

		}
        
		public ISpatialValueInt32 AddSpatialValueInt32()
		{
			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columName, 
				_currentColumnIndex++), typeof(int));
			
			SpatialValueInt32 spatialValue = new SpatialValueInt32(this, dataColumn);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		public ISpatialValueByte AddSpatialValueByte()
		{
			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columName, 
				_currentColumnIndex++), typeof(int));
			
			SpatialValueByte spatialValue = new SpatialValueByte(this, dataColumn);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		/// <summary>
		/// Column-free counterpart of AddSpatialValueInt32; the value receives nothing but the
		/// layer.
		/// </summary>
		public ISpatialValueInt32 AddSpatialICValueInt32()
		{
			SpatialICValueInt32 spatialValue = new SpatialICValueInt32(this);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}

		public ISpatialValueBool AddSpatialValueBool()
		{
			DataColumnCollection dcc = _dtTable.Columns;
			NumberFormatInfo nfi = CultureInfo.InvariantCulture.NumberFormat;
			string columName = "c{0}";
			DataColumn dataColumn = dcc.Add(string.Format(nfi, columName,
														  _currentColumnIndex++), typeof(bool));

			SpatialValueBool spatialValue = new SpatialValueBool(this, dataColumn);
			_spatialValues.Add(spatialValue);
			return spatialValue;
		}
		#endregion
		
		#region ISpatialLayer cursor handling members

		/// <summary>
		/// Puts the cursor before the first row, so the next MoveToNextShape lands on row 0. Each
		/// ICSpatialValue child is reset to match, and the table contents are left as they are.
		/// </summary>
		public void ResetShapeCursor()
		{
			_currentRowIndex = - 1;
			_currentRow = null;
			ICSpatialValue sv;
			foreach(ISpatialValue icSV in _spatialValues)
			{
				sv = icSV as ICSpatialValue;

				if (sv != null)
					sv.ResetRow();
			}
		}
		
		/// <summary>
		/// Advances first and checks afterwards, so from the reset state the first call reaches row
		/// 0. Example with two rows: the calls return true (index 0), true (index 1), then false
		/// with index 2 and CurrentRow null. Further calls keep incrementing the index and keep
		/// returning false.
		/// </summary>
		public bool MoveToNextShape()
		{
			_currentRowIndex++;

			if(_currentRowIndex < _dtTable.Rows.Count)
				_currentRow = _dtTable.Rows[_currentRowIndex];
			else
				_currentRow = null;	
			
			ICSpatialValue sv;
			// Children advance on every call, including calls past the end, which keeps them in
			// step with the layer index.
			foreach (ISpatialValue icSV in _spatialValues)
			{
				sv = icSV as ICSpatialValue;

				if (sv != null)
					sv.MoveToNextRow();
			}
			return _dtTable.Rows.Count > (_currentRowIndex);
		}
		#endregion

		#region IShapeIterator Members
		/// <summary>
		/// Gets the current shape pointed to by the shape iterator.
		/// </summary>
		/// <value>An <c>IShape</c> containing the current shape, or <c>null</c> if
		/// the shape iterator does not point to a valid shape.</value>
		public abstract IShape CurrentShape
		{
			get;
		}

		/// <summary>
		/// Creates and returns a new shape, which has been automatically added to the layer.
		/// </summary>
		/// <returns>An <c>IShape</c> containing the new shape.</returns>
		public abstract IShape NewShape();
		#endregion
		
		#region ISpatialShapeLayerBookmarkable Members
		/// <summary>
		/// Starts at 1 and only ever increases; no method here resets it.
		/// </summary>
		private static int _currentColumnIndex = 1;

		/// <summary>
		/// Gets a bookmark for the current layer state, which can be Restored later.
		/// </summary>
		/// <returns>An <c>ISpatialShapeLayerBookmark</c> containing the bookmark.</returns>
		public ISpatialShapeLayerBookmark GetBookmark()
		{
			// Captures the row reference and index as they are now. It also takes one bookmark
			// from each ICSpatialValue child present at this moment; children added later are not
			// covered by Restore.
			return new DefShapeLayerBookmark(this, _currentRowIndex, _currentRow, _spatialValues);
		}

		private class DefShapeLayerBookmark: ISpatialShapeLayerBookmark
		{
			public DefShapeLayerBookmark(DefShapeLayerBase parent, int currentRowIndex, 
				DataRow currentRow, ArrayList spatialValues)
			{
				_parent = parent;
				_bookmarkedRow = currentRow;
				_bookmarkedRowIndex = currentRowIndex;

				// The capacity is only a hint. Entries are added just for children that implement
				// ICSpatialValue, so the list can end up shorter than spatialValues.
				_spatialValueBookmarks = new ArrayList(spatialValues.Count);

				// Save all child spatialValues bookmarks
				ICSpatialValue sv;
				foreach (ISpatialValue icSV in spatialValues)
				{
					sv = icSV as ICSpatialValue;
                    if (sv != null)
					{
						_spatialValueBookmarks.Add(
							new SpatialValueBookmarkEntry(sv, sv.GetBookmark()));
					}
				}
			}

			/// <summary>
			/// Writes the saved index and row straight into the parent's private fields, which the
			/// nested class may access, without checking them against the table. Each child gets
			/// its saved position back through RestoreBookmark, and the same bookmark can be
			/// restored more than once.
			/// </summary>
			public void Restore()
			{
				// Re-establish the layer cursor position.
				_parent._currentRow = _bookmarkedRow;
				_parent._currentRowIndex = _bookmarkedRowIndex;

				// Re-establish the spatialValue cursor positions
				foreach (SpatialValueBookmarkEntry sv in _spatialValueBookmarks)
				{
					sv.DefSpatialValue.RestoreBookmark(sv.DefSpatialValueBookmark);
				}
			}

			private DefShapeLayerBase _parent;
			private DataRow _bookmarkedRow;
			private int _bookmarkedRowIndex = - 1;
			private ArrayList _spatialValueBookmarks;

			/// <summary>
			/// Pairs each child with the bookmark it returned, so Restore hands every bookmark back
			/// to the value that produced it.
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
		#endregion
		
		/// <summary>
		/// Begins the update.
		/// </summary>
		public void BeginUpdate()
		{
			// BeginLoadData suspends notifications, index maintenance and constraint checks on the
			// table while rows are loaded. Pair this call with EndUpdate.
			_dtTable.BeginLoadData();
		}
		
		/// <summary>
		/// Ends the update.
		/// </summary>
		public void EndUpdate()
		{
			// EndLoadData turns those back on and can throw a ConstraintException if the loaded
			// rows break a constraint.
			_dtTable.EndLoadData();
		}

		/// <summary>
		/// Returns the value at a particular row and column
		/// Should rarely be necessary, should only be used by a friend implementation (see SpatialValueDouble
		/// </summary>
		internal object GetValueAt(int row, string column)
		{
			// row is a table position, not the cursor. An out-of-range position or an unknown
			// column name makes the DataTable indexers throw.
			return _dtTable.Rows[row][column];
		}

		/// <summary>
		/// Set once in the constructor; the layer only stores and returns them.
		/// </summary>
		private UnitOfMeasure _uomSource;
		private UnitOfMeasure _uomTarget;
		/// <summary>
		/// Starts null and is only stored and returned by SourceProjection.
		/// </summary>
		private SpatialProjection _sourceProjection;		
	}
	#endregion

}

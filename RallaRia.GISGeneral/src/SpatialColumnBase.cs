/*
 * Defines the contract every spatial column implements: untyped row access by index, null checks,
 * row comparison and copying, row removal, capacity growth and an ordinal. Dispose does nothing by
 * default, so subclasses that hold resources must override it.
 */
using System;

namespace RallaRia.GISGeneral
{
	public abstract class SpatialColumnBase : IDisposable
	{
		public abstract string ColumnName { get; set; }
		public abstract void Intialize(int initialCapacity, int ordinal, SpatialDataTable table);
     
		public abstract object GetData(int i);
		public abstract void SetData(int i, object val);
     
		public abstract bool IsNull(int i);
		public abstract Type DataType { get; }
		public abstract bool CompareWithPreviousRow(int i, int j);
		public abstract void CopyFromPreviousRow(int row);
		public abstract void EnsureCapacity(int size, float incrementRate);
		public abstract int Ordinal { get; internal set; }

		internal abstract void RemoveRow(int rowIndex);
		internal abstract void RemoveRows(bool[] isDeleted);
		internal abstract void CopyFrom(SpatialColumnBase columnBase);
		/// <summary>
		/// Fills row i from the source row at newOrder[i].RowIndex, as SpatialColumnAutoIC does.
		/// </summary>
		internal abstract void CopyFrom(SpatialColumnBase columnBase, SpatialRow[] newOrder);

		#region IDisposable Members

		public virtual void Dispose()
		{
		}

		#endregion
	}
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RallaRia.VALVIDEX.Tools.UI.Sorters
{
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Starts as Descending until a caller sets the direction.
        /// </summary>
        private ListSortDirection _sortDirection = ListSortDirection.Descending;

        private int _columnIndex;

        public int ColumnIndex
        {
            get { return _columnIndex; }
            set { _columnIndex = value; }
        }

        public ListSortDirection SortDirection
        {
            get { return _sortDirection; }
            set { _sortDirection = value; }
        }

        #region IComparer Members

        public int Compare(object x, object y)
        {
            // Only ListViewItem pairs are accepted; anything else throws ArgumentException.
            if (!(x is ListViewItem) || !(y is ListViewItem))
            {
                throw new ArgumentException(
                    "Argument type must be ListViewItem");
            }

            var listViewX = (ListViewItem) x;
            var listViewY = (ListViewItem) y;

            // Ascending passes Y's text first and Descending passes X's text first. Swap both
            // branches together if this order changes.
            if (_sortDirection == ListSortDirection.Ascending)
            {
                return
                    string.Compare(
                        listViewY.SubItems[_columnIndex].Text,
                        listViewX.SubItems[_columnIndex].Text);
            }
            else
            {
                return
                    string.Compare(
                        listViewX.SubItems[_columnIndex].Text,
                        listViewY.SubItems[_columnIndex].Text);
            }
        }

        #endregion
    }
}

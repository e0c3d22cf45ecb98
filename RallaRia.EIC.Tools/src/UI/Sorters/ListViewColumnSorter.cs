/*
 * Compares two ListView items by the text of one column, in either direction. Callers set
 * ColumnIndex and SortDirection first, and both are read on each Compare call, so changing them
 * changes the order of the next sort.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace RallaRia.EIC.Tools.UI.Sorters
{
    public class ListViewColumnSorter : IComparer
    {
        /// <summary>
        /// Starts as Descending until a caller sets the direction.
        /// </summary>
        private ListSortDirection _sortDirection = ListSortDirection.Descending;

        /// <summary>
        /// Zero selects the first sub-item, which holds the item's own text. An index past an
        /// item's sub-items throws from the SubItems indexer.
        /// </summary>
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

            // Descending passes Y's text first and Ascending passes X's text first.
            if (_sortDirection == ListSortDirection.Descending)
            {
                // For "apple" and "banana" this returns Compare("banana", "apple"), which is
                // positive, so banana sorts first.
                return
                    string.Compare(
                        listViewY.SubItems[_columnIndex].Text,
                        listViewX.SubItems[_columnIndex].Text);
            }
            else
            {
                // string.Compare without options compares case-sensitively using the current
                // culture.
                return
                    string.Compare(
                        listViewX.SubItems[_columnIndex].Text,
                        listViewY.SubItems[_columnIndex].Text);
            }
        }

        #endregion
    }
}

/*
 * Orders objects by a named property, reading the value by reflection on each object's runtime
 * type at every comparison. Null values rank below non-null ones. IComparable values use their own
 * CompareTo, and any other value is compared by its ToString text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace RallaRia.EIC.Tools.UI
{
    public class PropertyComparer<T> : IComparer<T>
    {
        private readonly PropertyDescriptor _sortProperty;
        private readonly ListSortDirection _sortDirection;

        public PropertyComparer(PropertyDescriptor property,
            ListSortDirection direction)
        {
            _sortProperty = property;
            _sortDirection = direction;
        }

        #region IComparer Members

        public int Compare(T x, T y)
        {
            int result;
            // This sign is multiplied into the final result, so descending flips every outcome,
            // nulls included: ascending puts a null value first and descending puts it last.
            int descending = _sortDirection == ListSortDirection.Ascending ? 1 : -1;

            object xValue = x.GetType().GetProperty(
                _sortProperty.Name).GetValue(x, null);
            object yValue = y.GetType().GetProperty(
                _sortProperty.Name).GetValue(y, null);

            if (xValue == null && yValue == null)
            {
                result = 0;
            }
            else if (xValue == null)
            {
                result = -1;
            }
            else if (yValue == null)
            {
                result = 1;
            }
            else if (xValue is IComparable)
            {
                result = ((IComparable) xValue).CompareTo(yValue);
            }
            else
            {
                result = xValue.ToString().CompareTo(yValue.ToString());
            }

            return result * descending;
        }

        #endregion
    }
}

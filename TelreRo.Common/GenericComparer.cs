/*
 * Compares objects by reflection: ObjectType and SortColumn name the property read from both
 * objects, and SortingOrder holds a SortOrder value as an int.
 */
using System;
using System.Reflection;

namespace TelreRo.Common
{
    /// <summary>
    /// Compares two objects of ObjectType by the value of their SortColumn property, reversed when
    /// SortingOrder is Descending.
    /// </summary>
    public class GenericComparer : IGenericComparer
    {
        public enum SortOrder
        {
            Ascending,
            Descending
        }

        private Type objectType;
        private string sortColumn;
        /// <summary>
        /// Only the value of SortOrder.Descending, 1, reverses the result; any other number sorts
        /// ascending.
        /// </summary>
        private int sortingOrder;

        public Type ObjectType
        {
            get { return objectType; }
            set { objectType = value; }
        }

        public string SortColumn
        {
            get { return sortColumn; }
            set { sortColumn = value; }
        }

        public int SortingOrder
        {
            get { return sortingOrder; }
            set { sortingOrder = value; }
        }

        public int Compare(object x, object y)
        {
            // The property is looked up on every call, so ObjectType and SortColumn must be set
            // before the first comparison.
            PropertyInfo property = objectType.GetProperty(sortColumn);
            IComparable xValue = (IComparable)property.GetValue(x, null);
            object yValue = property.GetValue(y, null);

            int result;
            // A null x sorts before a non-null y and equals a null y; a non-null x is compared by
            // its own CompareTo, which decides how a null y ranks.
            if (xValue == null)
                result = (yValue == null) ? 0 : -1;
            else
                result = xValue.CompareTo(yValue);

            // Example: property values 3 and 5 compare to -1, so ascending gives -1 and descending
            // gives 1.
            return (sortingOrder == (int)SortOrder.Descending) ? -result : result;
        }
    }
}

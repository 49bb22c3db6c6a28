/*
 * Contract for collections that sort themselves by the column, order and element type set
 * beforehand.
 */
using System;

namespace TelreRo.Common {
    public interface ISortable {
        string SortColumn { get; set; }
        GenericComparer.SortOrder SortingOrder { get; set; }
        Type SortObjectType { get; set; }

        void Sort();
    }
}

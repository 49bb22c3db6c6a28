/*
 * Comparer contract that also carries the compared type, the sort column name and an integer sort
 * order.
 */
using System;
using System.Collections;

namespace TelreRo.Common {


    public interface IGenericComparer : System.Collections.IComparer {
        Type ObjectType { get; set; }
        string SortColumn { get; set; }
        int SortingOrder { get; set; }
    }
}

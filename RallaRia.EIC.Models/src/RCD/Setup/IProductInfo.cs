/*
 * A product Guid with its row ranges and map color.
 */
using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IProductInfo
    {
        Guid ProductID { get; set; }
        IList<IOperationRowRange> RowRange { get; set; }
        RcdColor MapColor { get; set; }
    }
}

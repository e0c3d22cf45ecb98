/*
 * One operation within a task: a group ID, a read-only type and class, a list of operational
 * values, and a link to a product.
 */
using System;
using System.Collections.Generic;

using RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.RCD.Enums;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IOperation : ILocalEntity
    {
        int GroupID { get; set; }
        OperationType Type { get; }
        DefinedTypeValue OperationClass { get; }
        IList<IOperationalValue> OperationalValues { get; set; }

        /// <summary>
        /// ProductID and ProductInfo each have a read-only Has flag alongside them.
        /// </summary>
        Guid ProductID { get; set; }
        bool HasProductID { get; }
        bool HasProductInfo { get; }
        IProductInfo ProductInfo { get; set; }
    }
}

/*
 * Describes a branded, Guid-keyed crop variety with treated and GMO flags, a default seed lot that
 * carries a seed weight, and a list of product details.
 */
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface ICropVariety : IBrandedEntity, INamedStateEntity<System.Guid>, INamedEntity<System.Guid>, IEntity<System.Guid>
    {
        bool Treated { get; set; }

        bool GMO { get; set; }
        
        IDefaultSeedLot DefaultSeedLot { get; set; }

        IList<IProductDetail> ProductDetails { get; set; }
    }
}

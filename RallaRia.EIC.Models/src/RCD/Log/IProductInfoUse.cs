using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.Log
{
    /// <remarks>
    ///   This entity is defined in RCD 7.1.2
    /// </remarks>
    public interface IProductInfoUse
    {
        bool IsInUse { get; }

        IList<ISection> Sections { get; }

        /// <summary>
        /// Check this before reading MapColor.
        /// </summary>
        bool HasMapColor { get; }

        RcdColor MapColor { get; }

        IBrandedEntity Product { get; }
    }
}

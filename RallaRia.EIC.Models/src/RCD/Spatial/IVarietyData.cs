using System;
using System.Collections.Generic;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Variery Data fields and methods
    /// </summary>
    public interface IVarietyData : ISpatialDataPlane
    {
        /// <summary>
        /// Map of all crop varieties corresponding to product aliases associated with this performance variety layer
        /// </summary>
        IDictionary<Guid, byte> ProductAliasMap { get; set; }
    }
}

/*
 * Named boundary flags: whether it is passable and whether it is a driven headland.
 */
using System;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBoundaryAttribute : ILocalEntity
    {
        String Name { get; set; }
        Boolean IsPassable { get; set; }
        Boolean IsDrivenHeadland { get; set; }
    }
}

/*
 * A field boundary held as a shape layer with a read-only type, interior boundary attributes,
 * driven headland groups keyed by Int32, and spatial columns keyed by column type.
 */
using System;
using System.Collections.Generic;

using RallaRia.EIC.Models.RCD.Enums;

using RallaRia.GISGeneral.Interfaces;


namespace RallaRia.EIC.Models.RCD.Spatial
{
    public interface IBoundary : ISpatialItem
    {
        BoundaryType Type
        {
            get;
        }

        /// <summary>
        /// Returns void, so its effect shows only in this boundary's own state.
        /// </summary>
        void RemoveLandBridges();
      

        ISpatialShapeLayer ShapeLayer { get; set; }

        IList<IBoundaryAttribute> InteriorBoundaryAttributes { get; set; }

        IDictionary<Int32, IHeadlandGroup> DrivenHeadlandGroupLookups { get; set; }

        IDictionary<BoundaryColumnType, ISpatialValueInt32> SpatialColumns { get; set; }
    }
}

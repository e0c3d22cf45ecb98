using System;
using System.Drawing;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface which defines fields and methods for Reference Layer
    /// </summary>
    public interface IReferenceLayer : ISpatialItem
    {
        /// <summary>
        /// Name of reference layer
        /// </summary>
        String Name
        {
            // Name is part of this contract; ISpatialItem does not declare one.
            get;
            set;
        }

        /// <summary>
        /// Model with both spatial data and set of columns info
        /// </summary>
        IReferenceData Data
        {
            get;
            set;
        }

        /// <summary>
        /// Raster layer which is rendered in process of making Reference Layer
        /// </summary>
        ISpatialRasterLayer RasterLayer
        {
            // Set while the reference layer is being made; the aerial image is drawn from this
            // raster.
            get;
            set;
        }
        
        /// <summary>
        /// The picture of the aerial image which is rendered when rendering Raster
        /// Layer and then saved
        /// </summary>
        Bitmap AerialImage
        {
            // A Bitmap holds GDI+ resources, so callers that replace it need to settle who
            // disposes the old one.
            get;
            set;
        }

        /// <summary>
        /// Object which contains all data about BackgroundImage
        /// </summary>
        IBackgroundImage BackgroundImage
        {
            get;
            set;
        }
    }
}

using System;
using System.IO;

using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;

using RallaRia.RepresentationSystem;

using ISpatialLayer = RallaRia.GISGeneral.Interfaces.ISpatialLayer;
using System.Diagnostics.CodeAnalysis;

namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for any spatial layer in application
    /// </summary>
    public interface ISpatialItem : IEntity<Guid>
    {
        /// <summary>
        /// Id of a field to which this spatial item belongs
        /// </summary>
        Guid FieldID
        {
            // Ties the item to its field, so copy and delete act on the data under that field.
            get;
            set;
        }

        /// <summary>
        /// Name of a file where data about spatial item will be stored
        /// </summary>
        String FileName
        {
            // Names the backing file that import reads and export writes.
            get;
            set;
        }

        /// <summary>
        /// Minimal bounding rectangle for a spatial item, which is used for search
        /// of a field, to which this spatial item belongs to
        /// </summary>
        IMBR MBR
        {
            // Used to find the field a spatial item falls in, so it needs to match the geometry
            // after an import.
            get;
            set;
        }

        /// <summary>
        /// Geometry type of a spatial item i.e Point, Polygon, Polyline etc.
        /// </summary>
		GeometryType GeometryType {
			get;
			set;
		}

        /// <summary>
        /// Defined type value guid for this spatial element
        /// </summary>
		DefinedTypeValue SignalType {
			get;
			set;
		}

        /// <summary>
        /// Spatial layer of a ISpatialItem, Which holds the spatial data
        /// </summary>
		ISpatialLayer SpatialLayer {
			// Read-only here; it gets filled by ImportSpatialLayer rather than assigned by
			// callers.
			get;
		}

        /// <summary>
        /// Method which imports geometry data and attribute table for spatial item
        /// from file to SpatialLayer which can be used in GIS
        /// </summary>
		void ImportSpatialLayer ();

        /// <summary>
        /// Method which exports geometry data and attribute table for spatial item
        /// from SpatialLayer
        /// </summary>
		void ExportSpatialLayer ();

        /// <summary>
        /// Method which copies all stream to the card or resource folder under
        /// various fields. This causes the model objects to be physically moved.
        /// </summary>
        /// <param name="cardPath">Path to a card</param>
        /// <param name="overwrite">Whether or not to overwrite the destination files</param>
        [Obsolete ("Please do not explicitly call this method within your application.")]
        void Copy(string cardPath, bool overwrite);

        /// <summary>
        /// Method which deletes all data stream associated with this field.
        /// This causes the model objects to be physically deleted.
        /// </summary>
        [Obsolete ("Please do not explicitly call this method within your application.")]
		void Delete ();

        /// <summary>
        /// Method which returns an array of files associated with this model.
        /// </summary>
        /// <returns>An array of files</returns>
        [Obsolete ("Please do not explicitly call this method within your application.")]
        FileInfo[] GetAssociatedFiles();
    }
}

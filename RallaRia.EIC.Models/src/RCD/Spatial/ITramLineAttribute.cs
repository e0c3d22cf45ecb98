namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// Interface for Tram Line Attribute fields and methods
    /// </summary>
    public interface ITramLineAttribute
    {
        /// <summary>
        /// Gets or sets the tram offset.
        /// </summary>
        /// <value>
        /// The tram offset.
        /// </value>
		int TramOffset {
			// Plain integers with no unit attached; the offset and spacing need to be read in one
			// agreed unit.
			get;
			set;
		}

        /// <summary>
        /// Gets or sets the tram spacing.
        /// </summary>
        /// <value>
        /// The tram spacing.
        /// </value>
        int TramSpacing {
			// Kept in the same unit as the tram offset, since both describe positions across the
			// same field.
			get;
			set;
		}
    }
}

namespace RallaRia.EIC.Models.RCD.Enums
{
    /// <summary>
    /// Boundary Type including Headlands and Interiors
    /// </summary>
    public enum BoundaryType : byte
    {
        /// <summary>
        /// Exterior (Outer) boundary
        /// Header value: 0x00
        /// </summary>
        Exterior = 0,
        /// <summary>
        /// Generated Outer/Exterior Headland: OffsetHeadland
        /// Header value 0x41
        /// </summary>
        OffsetGeneratedExteriorHeadland = 1,
        /// <summary>
        /// Interior boundary.
        /// Header value 0x20.
        /// </summary>
        Interior = 2,
        /// <summary>
        /// Generated Inner (Interior) Headland: OffsetHeadland
        /// Header value 0x61.
        /// </summary>
        OffsetGeneratedInteriorHeadland = 3,
        /// <summary>
        /// Driven Exterior Headland boundary.
        /// Header value 0x02
        /// </summary>
        DrivenExteriorHeadland = 4,
        /// <summary>
        /// Driven Interior Headland boundary.
        /// Header value 0x22
        /// </summary>
        DrivenInteriorHeadland = 5
    }
}

namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Category of crop.
    /// </summary>
    public enum CropCategory
    {
        /// <summary>
        /// None is zero, so an unset value reads as None.
        /// </summary>
        None = 0,
        Combine = 1,
        FieldDocumentation = 2
    }
}

namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// None is the zero value, so an unset field of this type reads as None.
    /// </summary>
    public enum CropCategory
    {
        None,
        Combine,
        FieldDocumentation,
        // Kinds of crop record the card writer is given.
        Crop,
        Variety
    }
}

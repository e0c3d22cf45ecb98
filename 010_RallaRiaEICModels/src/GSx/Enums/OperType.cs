namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Values skip numbers, so treat them as wire codes, not as a contiguous range.
    /// </summary>
    public enum OperType
    {
        None = 0,
        Seeding = 5,
        Other = 8,
        Tillage = 9,
        Application = 10,
        Harvest = 11,
        Moisture = 12
    }
}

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
        Moisture = 12,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        ProductApplication = Application,
        HARVEST = Harvest,
        TILLAGE = Tillage,
        Consumer = 20,
        Product = Harvest,
        AppliedRate = 22,
        Singulation = 23,
        Depth = 24,
        Height = 25,
        OBSTACLE = 26,
        NotApplicable = 27,
        YieldMapData = Harvest,
        MoistureMapData = Moisture,
        HarvestYieldFlow = Harvest,
        HarvestYieldMoisture = Moisture,
        // Named by the GSx import model's depth rule (004 Crop.cs); no reader sets it.
        Spraying = 28
    }
}

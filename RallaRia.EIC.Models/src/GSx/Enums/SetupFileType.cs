/*
 * Numeric codes for each kind of setup file, with None as zero. The codes are explicit and not
 * contiguous: 12 and 25 have no member, so an integer read from data may not match any named
 * value.
 */
namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Difference setup files types available.
    /// </summary>
    public enum SetupFileType
    {
        None = 0,
        Client = 1,
        FarmField = 2,
        CropVariety = 3,
        Flag = 4,
        FieldLocator = 5,
        Contractor = 6,
        Contracts = 7,
        IPverify = 8,
        Operator = 9,
        Machine = 10,
        Implement = 11,
        Tillage = 13,
        Other = 14,
        Fertilizer = 15,
        Pesticide = 16,
        Carrier = 17,
        TankMix = 18,
        Task = 19,
        Destination = 20,
        GlobalTaskTemplate = 21,
        FieldPlanTaskTemplate = 22,
        GrowthStage = 23,
        SoilMoisture = 24,
        TillagePractice = 26,
        BackAnnotation = 27,
        Module = 28
    }
}

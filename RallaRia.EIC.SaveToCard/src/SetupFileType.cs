/*
 * Numbers the setup record kinds and sections that the card writer selects. Values up to 28 are
 * set by hand, so each keeps its number if members move; members after Description get theirs by
 * counting on from 100.
 */
namespace RallaRia.EIC.SaveToCard
{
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
        /// <summary>
        /// No member has the value 12, and none has 25, so casting those numbers yields an unnamed
        /// value.
        /// </summary>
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
        Module = 28,
        // Sections selected by the card writer's callers (the GSS writers); Description ends the
        // current section.
        Description = 100,
        /// <summary>
        /// These count up from Description: ClientsDescription is 101, ClientSetup 102, and so on
        /// to Prescription at 139, so inserting or reordering a name here shifts every later value.
        /// </summary>
        ClientsDescription, ClientSetup, FarmDescription, FarmSetup,
        FieldPlan, CropDescription, CropGrowthStage, StageDescription, ProductSetup,
        FertilizerDescription, FertilizerProductsSetup, PesticideDescription, PesticideProductsSetup,
        TankProductsSetup, UndefinedFlag, ContractorDesc, ContractDescription, ContractsSetup,
        /// <summary>
        /// IPVerify is a separate member from IPverify (8), because C# names are case-sensitive.
        /// </summary>
        VariantApp, IPVerify, IdentityPreservedSetup, OperatorDescription, OperatorSetup,
        MachineDescription, ImplementDescription, TillageDescription, TillagePracticeDescription,
        TillagePracticeSetup, OtherDescription, OtherOperationSetup, CarrierDescription,
        DestinationDescription, ModuleDescription, SoilDescription, SoilCondition, TaskDescription,
        TaskSetup, TaskTemplate, Prescription
    }
}

namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Category to pass for a "ProductCategory" to the controller.  These are the
    /// categories that come from the legacy greenstar cards.
    /// 
    /// CropNone = 0,
    /// Fertilizer = 1,
    /// Pesticide = 2,
    /// TankMix = 3,
    /// DirectInjection = 4
    /// 
    /// (From Legacy Stanley Map.xml)
    /// (From GreenStar Shapefile definition of Stanley Map)
    /// 
    /// The convensions below from my understanding are as follows,
    /// 
    /// Fertilizer - Dry granular fertilizer
    /// Solution - Liquid fertilizer which is easy to convey
    /// DirectInject - Liquid fertilizer which needs to be pumped uder pressure through the delivery system
    /// Pesticide - Any product that destroys weeds, insects, fungus, etc.
    /// TankMix - A tank that has Solution and/or DirectInject and Pesticide in that tank.
    /// FuelConsumption - Fuel use of engine
    /// InoculantDosing - 1.	Use for applications that require low micro liters (uL). 
    ///                      2.	Use for applications required to be injected directly onto seed.
    ///                      3.	Use for applications such as an inoculant that is active agent is live crop cells.
    /// </summary>
    public enum ProductCategory
    {
        /// <summary>
        /// Unknown is -1 and sits outside the legacy 0 to 4 categories that the summary lists.
        /// </summary>
        Unknown = -1,
        CropNone = 0,
        Fertilizer = 1,
        Pesticide = 2,
        TankMix = 3,
        DirectInjection = 4,
        /// <summary>
        /// Values 5 and up go beyond the legacy category list that the summary gives.
        /// </summary>
        FuelConsumption = 5,
        InoculantDosing = 6,
        LengthOfCut = 7,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        TANKMIX = TankMix,
        Inoculant = InoculantDosing,
        Crop = CropNone,
        Variety = 21,
        Seed = 22,
        Liquid = 23,
        Dry = 24,
        Other = FuelConsumption,
        WATER = 26,
        DRYFERT = 27,
        FAMILY = 28,
        HARVEST_MATERIAL = 29
    }
}

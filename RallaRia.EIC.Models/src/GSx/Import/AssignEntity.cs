namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Possible types of entities to assign
    /// </summary>
    public enum AssignEntity
    {
        /// <summary>
        /// No explicit values are given, so inserting a member shifts every later one.
        /// </summary>
        Carrier,
        Destination,
        Farm,
        Field,
        Implement,
        Machine,
        ModuleID,
        Operator,
        Product,
        TankMix,
        Task,
        Tillage,
        Type,
        Other,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Crop = 14,
        Customer = 15,
        ImplementType = 16,
        Vehicle = 17,
        Vendor = 18,
        Unknown = -1
    }
}

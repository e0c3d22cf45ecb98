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
        Other
    }
}

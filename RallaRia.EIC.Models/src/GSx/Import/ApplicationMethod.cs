namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Equipment Application Method
    /// </summary>
    public enum ApplicationMethod 
    {
        /// <summary>
        /// Zero is Broadcast, so an unset value reads as broadcast.
        /// </summary>
        Broadcast = 0,  
        Row = 1,         
        Drilled = 2,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        BROADCAST = Broadcast,
        DIRECT = 3,
        INSEED = 4
 
    }
}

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
    }
}

using System;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Equipment Type Assigned
    /// </summary>
    public enum AssignType
    {
        /// <summary>
        /// None is -1, so a default (zero) value means Fertilizer.
        /// </summary>
        None = -1,
        Fertilizer = 0,  
        Implement = 1,         
        Machine = 2, 
        Other = 3,        
        Pest = 4,  
        Pesticide = 5,
    }
}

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
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        AdapterImplementType = 6,
        AdapterMachineType = 7,
        Product = 8,
        ProductType = 9,
        Tag = 10
    }
}

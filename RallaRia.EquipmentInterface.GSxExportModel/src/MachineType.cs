/*
 * A named machine category on BaseInfo that owns a MachineCollection. The collection is created
 * with it and exposed get-only, so it is never null. GetBucketType returns the runtime type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class MachineType : BaseInfo, IBucketItem
    {
        private MachineCollection   _machineCollection = new MachineCollection();

        public MachineType() : base() { }
       
        public MachineType(int tag, string displayName, string longName):base(tag, displayName, longName) { }

        public MachineCollection MachineCollection 
        {
            get 
            { 
                return _machineCollection; 
            }
        }

        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

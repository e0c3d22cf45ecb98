/*
 * A named fertilizer category on BaseInfo that every Fertilizer must reference; its GetBucketType
 * returns the runtime type for grouping.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class FertilizerType : BaseInfo, IBucketItem
    {
        public FertilizerType() : base() { }

        public FertilizerType(int tag, string displayName, string longName) : base(tag, displayName, longName) { }

        public Type GetBucketType()
        {
            return GetType();   
        }
    }
}

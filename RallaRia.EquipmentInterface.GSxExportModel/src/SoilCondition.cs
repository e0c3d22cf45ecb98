/*
 * SoilCondition is a plain named BaseInfo entry whose GetBucketType returns its runtime type for
 * grouping.
 */
using System;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class SoilCondition : BaseInfo, IBucketItem
    {
        public SoilCondition() : base() { }

        public SoilCondition(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

/*
 * A named pesticide category on BaseInfo, marked Serializable, whose GetBucketType returns its
 * runtime type for grouping.
 */
using System;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    [Serializable]
    public class PesticideType : BaseInfo, IBucketItem
    {
        public PesticideType():base() { }
        public PesticideType(int tag, string displayName, string longName) : base(tag, displayName, longName) { }

        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

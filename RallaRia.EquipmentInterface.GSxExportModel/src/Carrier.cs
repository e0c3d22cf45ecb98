/*
 * Carrier is a plain named BaseInfo entry whose GetBucketType returns its runtime type, so
 * carriers are grouped by their own type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Carrier : BaseInfo, IBucketItem
    {
        public Carrier() : base() { }

        public Carrier(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

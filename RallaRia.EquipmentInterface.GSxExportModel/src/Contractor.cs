/*
 * Contractor is a plain named BaseInfo entry, used by Contract, whose GetBucketType returns its
 * runtime type for grouping.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Contractor : BaseInfo, IBucketItem
    {
        public Contractor() : base() { }

        public Contractor(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

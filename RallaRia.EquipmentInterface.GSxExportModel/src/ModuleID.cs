/*
 * ModuleID is a plain named BaseInfo entry whose GetBucketType returns its runtime type, so
 * entries are grouped by their own type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class ModuleID : BaseInfo, IBucketItem
    {
        public ModuleID() : base() { }

        public ModuleID(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

/*
 * Tillage is a plain named BaseInfo entry whose GetBucketType returns its runtime type for
 * grouping.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Tillage  : BaseInfo, IBucketItem
    {
        public Tillage() : base() { } 

        public Tillage(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

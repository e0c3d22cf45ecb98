/*
 * Destination is a plain named BaseInfo entry whose GetBucketType returns its runtime type, so
 * destinations are grouped by their own type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Destination : BaseInfo, IBucketItem
    {
        public Destination() : base() { }

        public Destination(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

/*
 * Operator is a plain named BaseInfo entry, optionally linked from Task, whose GetBucketType
 * returns its runtime type for grouping.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Operator : BaseInfo, IBucketItem
    {
        public Operator() : base() { }

        public Operator(int tag, string displayName, string longName) : base(tag, displayName, longName) { }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

/*
 * A named pest category on BaseInfo owning a FlagCollection that is created with it and exposed
 * get-only. GetBucketType returns the runtime type for grouping.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class PestType : BaseInfo, IBucketItem
    {
        private FlagCollection _flagCollection = new FlagCollection();
        public PestType() : base() { }

        public PestType(int tag, string displayName, string longName) : base(tag, displayName, longName) { }

        public FlagCollection FlagCollection 
        {
            get
            {
                return _flagCollection;
            }
        }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

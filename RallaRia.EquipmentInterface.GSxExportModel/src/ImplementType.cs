/*
 * A named implement category on BaseInfo that owns an ImplementCollection. The collection is
 * created with it and exposed get-only, so it is never null. GetBucketType returns the runtime
 * type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class ImplementType : BaseInfo, IBucketItem
    {
        private ImplementCollection   _implementCollection = new ImplementCollection();

		public ImplementType():base() {}

		public ImplementType(int tag, string displayName, string longName) : base(tag, displayName, longName) { }

        public ImplementCollection ImplementCollection 
        {
            get 
            { 
                return _implementCollection; 
            }
        }
        
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

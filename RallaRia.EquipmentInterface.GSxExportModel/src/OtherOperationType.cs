/*
 * A named operation category on BaseInfo that owns an OtherOperationCollection. The collection is
 * exposed through the get-only OtherOperation property and is never null. GetBucketType returns
 * the runtime type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class OtherOperationType : BaseInfo, IBucketItem
    {
        private OtherOperationCollection _otherOperation = new OtherOperationCollection();

        public OtherOperationType()
            : base()
        { }

        public OtherOperationType(int tag, string displayName, string longName)
            : base (tag, displayName, longName) { }

        public OtherOperationCollection OtherOperation 
        {
            get
            {  
                return _otherOperation;
            }
        }

        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

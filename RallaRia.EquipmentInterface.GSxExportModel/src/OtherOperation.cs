/*
 * Represents an operation entry on BaseInfo tied to a non-null OtherOperationType, which both
 * constructors and the OtherOperationType setter check. The entry is not added to the type's
 * OtherOperation collection here, so linking back is left to the caller.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class OtherOperation : BaseInfo
    {
        private OtherOperationType _otherOperationType;

        /// <summary>
        /// Uses BaseInfo's parameterless constructor, so tag and names keep their defaults.
        /// </summary>
        public OtherOperation(OtherOperationType otherOperationType)
        {
            if(otherOperationType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.OtherOperationType));
            }
            _otherOperationType = otherOperationType;
        }
        
        /// <summary>
        /// Applies the same null check after BaseInfo has recorded tag and names.
        /// </summary>
        public OtherOperation(
                    OtherOperationType otherOperationType, int tag, string displayName, string longName) : base(tag, displayName, longName)
        {
            if(otherOperationType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.OtherOperationType));
            }
            _otherOperationType = otherOperationType;       
        }
        
        public OtherOperationType OtherOperationType 
        { 
            get
            {
                return _otherOperationType;
            }
            set
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.OtherOperationType));
                }
                _otherOperationType = value;
            }
        }
    }
}

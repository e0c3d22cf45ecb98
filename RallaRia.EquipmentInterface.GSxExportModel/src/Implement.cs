/*
 * Represents an implement tied to a non-null ImplementType, which both constructors and the
 * ImplementType setter check. The implement is not added to the type's ImplementCollection here.
 * Callers that need both directions in step must add it themselves.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Implement : BaseInfo
    {
        private ImplementType  _implementType;
        
        /// <summary>
        /// Built on BaseInfo's parameterless constructor, so tag and names keep their defaults;
        /// only the type is required.
        /// </summary>
        public Implement(ImplementType implementType)
        {
            if(implementType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ImplementType));
            }
            _implementType = implementType;
        }

        public Implement(ImplementType implementType,
                    int tag, string displayName, string longName)
            :base(tag, displayName, longName)
        {
            if(implementType == null)
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.ImplementType));
            }
            _implementType = implementType;
        }

        public ImplementType ImplementType 
        { 
            get { return _implementType; }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.ImplementType));
                }
                
                _implementType = value;
            }
        }
    }
}

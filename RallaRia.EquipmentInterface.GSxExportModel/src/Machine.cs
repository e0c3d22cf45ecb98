/*
 * Represents a machine tied to a non-null MachineType, which both constructors and the MachineType
 * setter check. The machine is not added to the type's MachineCollection here. Callers that keep
 * both sides in step must add it themselves.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Machine : BaseInfo 
    {
        private MachineType _machineType;
        
        /// <summary>
        /// Built on BaseInfo's parameterless constructor, so tag and names keep their defaults;
        /// only the machine type is required at this point.
        /// </summary>
        public Machine(MachineType machineType)
        {
            if(machineType == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.MachineType));
            }
            _machineType = machineType;
        }
        
        public Machine(MachineType machineType, int tag, string displayName, string longName)
            :base(tag, displayName, longName)
        {
            if(machineType == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.MachineType));
            }
            _machineType = machineType;
        }
        
        public MachineType MachineType
        {
            get
            { 
                return _machineType; 
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.MachineType));
                }
                
                _machineType = value;
            }
        }
    }
}

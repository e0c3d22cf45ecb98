/*
 * Represents a machine tied to a MachineType. The constructors and the setter all throw
 * ArgumentNullException for a null type, so MachineType stays set for the object's whole life.
 * Assigning the type only stores the reference and never touches the type's MachineCollection, so
 * any pairing between the two is kept by the caller.
 */
using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Contains Machines of a certain type.
    /// </summary>
    public class Machine : BaseInfo
    {
        private MachineType _machineType;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Machine(MachineType machineType) : base()
        {
            if(machineType == null)
                throw new System.ArgumentNullException(Models.MachineType);

            _machineType = machineType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Machine(MachineType machineType, int tag, string displayName, string longName) : base(tag, displayName, longName)
        {
            if(machineType == null)
                throw new System.ArgumentNullException(Models.MachineType);

            _machineType = machineType;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// The type / model of the machine.
        /// </summary>   
        public MachineType MachineType
        {
            get
            {
                return _machineType;
            }
            set
            {
                if(value == null)
                    throw new System.ArgumentNullException(Models.MachineType);

                // Reassigning moves no entry between MachineCollection instances, and an old type
                // that lists this machine still does.
                _machineType = value;
            }
        }        

        #endregion   
    }
}

/*
 * Represents a task with an optional machine and an optional operator, both plain settable
 * references that may be null, and an owned TaskOperationCollection created with it. GetBucketType
 * reports the runtime type.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Task : BaseInfo, IBucketItem
    {
        private Machine _machine;
        private Operator _operator;
        /// <summary>
        /// Get-only and created here, so TaskOperationCollection is never null even when machine
        /// and operator are unset.
        /// </summary>
        private TaskOperationCollection _taskOperationCollection = new TaskOperationCollection();

        public Task() : base() { }

        public Task(int tag, string displayName, string longName):base(tag, displayName, longName) { }

        public Operator Operator 
        { 
            get
            {
                return _operator;
            }
            set
            {
                _operator = value;
            }
        }
        
        public Machine Machine 
        { 
            get
            {
                return _machine;
            }
            set
            {
                _machine = value;
            }
        }
        
        public TaskOperationCollection TaskOperationCollection 
        { 
            get
            {
                return _taskOperationCollection;
            }
        }
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// This represents a Task for a Field in a Farm,
    /// </summary>
    public class Task : BaseInfo, IBucketItem
    {
        #region Internal Variables
        /// <summary>
        /// Machine and operator are optional and may be null; neither setter checks.
        /// </summary>
        private Machine _machine;
        private Operator _operator;
        /// <summary>
        /// The operation collection is created once and has no setter, so it is never null.
        /// </summary>
        private TaskOperationCollection _taskOperationCollection = new TaskOperationCollection();

        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public Task() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public Task(int tag, string displayName, string longName)
            : base(tag, displayName, longName)
        {
        }
        #endregion

        #region Accessors
        /// <summary>
        /// The Operator for this Task.
        /// </summary>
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

        /// <summary> Represents the Machine that operated on this task </summary>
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

        /// <summary> A List of TaskOperations </summary>
        public TaskOperationCollection TaskOperationCollection
        {
            get { return _taskOperationCollection; }
        }
        #endregion
        
        /// <summary>
        /// Returns the type for this components bucket.
        /// </summary>
        /// <returns></returns>
        public Type GetBucketType()
        {
            return this.GetType();
        }
    }
}

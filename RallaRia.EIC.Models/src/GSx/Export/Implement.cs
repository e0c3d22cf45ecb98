/*
 * Represents an implement that belongs to an ImplementType. Both constructors and the setter
 * require that type to be non-null, so ImplementType is never null on a constructed object. The
 * link runs one way: assigning the type only stores the reference and does not add this implement
 * to the type's ImplementCollection, so callers must keep the two in step themselves.
 */
using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Contains Implements of a certain type.
    /// </summary>
    public class Implement : BaseInfo
    {
        private ImplementType _implementType;

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public Implement(ImplementType implementType) : base()
        {
            if(implementType == null)
                throw new System.ArgumentNullException(Models.ImplementType);

            _implementType = implementType;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public Implement(ImplementType implementType, int tag, string displayName, string longName) : base(tag, displayName, longName)
        {
            if(implementType == null)
                throw new System.ArgumentNullException(Models.ImplementType);

            _implementType = implementType;
        }

        #endregion

        #region Accessors

        /// <summary>
        /// The type / model of the implement.
        /// </summary>    
        public ImplementType ImplementType
        {
            get
            {
                return _implementType;
            }
            set
            {
                if(value == null)
                    throw new System.ArgumentNullException(Models.ImplementType);

                // Replacing the type leaves unchanged any collection that already lists this
                // implement.
                _implementType = value;
            }
        }      

        #endregion 
    }
}

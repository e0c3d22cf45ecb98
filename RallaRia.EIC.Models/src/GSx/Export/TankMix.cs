using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// The TankMix class represents a tankmix, containing
    /// Pesticide and Fertilizer components that make up the tankmix.
    /// </summary>
    public class TankMix : Product
    {
        // internal properties
        #region private

        private TankMixComponentCollection _tankmixComponentCollection = new TankMixComponentCollection();
        /// <summary>
        /// The solution rate starts null; the setter rejects null, so once set it cannot be
        /// cleared.
        /// </summary>
        private SolutionRate _solutionRate;
        /// <summary>
        /// The carrier is optional and may be set back to null.
        /// </summary>
        private Carrier _carrier;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public TankMix() : base() {}

        /// <summary>
        /// Constructor.
        /// </summary> 
        public TankMix(int tag, string displayName, string longName) : base(tag, displayName, longName)
        {
        }

        #endregion

        // Accessors
        #region Accessors

        /// <summary>
        /// Mutable collection of TankMixComponents.
        /// </summary> 
        public TankMixComponentCollection TankMixComponentCollection
        {
            get {return _tankmixComponentCollection;}
        }

        /// <summary>
        /// the solution rate of a tankmix
        /// values will be stored in the data of the tankmixinput object
        /// </summary>
        public SolutionRate SolutionRate
        {
            get
            {
                return _solutionRate;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException(Models.SolutionRate);
                
                _solutionRate = value;
            }
        }

        /// <summary>
        /// The carrier of the tankmix.
        /// </summary>
        public Carrier Carrier
        {
            get
            {
                return _carrier;
            }
            set
            {
                _carrier = value;
            }
        }

        #endregion
    }
}

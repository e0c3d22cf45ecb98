/*
 * Describes a tank mix product with a solution rate, a carrier and an owned collection of
 * components. SolutionRate starts null and its setter rejects null, while Carrier accepts null. As
 * a Product its bucket type is Product.
 */
using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class TankMix : Product
    {
        private SolutionRate _solutionRate;
        private Carrier _carrier;
        /// <summary>
        /// Created with the mix and exposed get-only, so components are added to this list rather
        /// than replacing it.
        /// </summary>
        private TankMixComponentCollection _tankMixComponentCollection = new TankMixComponentCollection();

        public TankMix() : base() { }

        public TankMix(int tag, string displayName, string longName):base(tag, displayName, longName) { }

        public SolutionRate SolutionRate 
        {
            get
            {
                return _solutionRate;
            }
            set
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.SolutionRate));
                }
                _solutionRate = value;
            }
        }
        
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
        
        public TankMixComponentCollection TankMixComponentCollection 
        { 
            get
            {
                return _tankMixComponentCollection;
            }
        }
   }
}

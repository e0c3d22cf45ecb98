using System;
using System.Security.Permissions;

namespace RallaRia.UnitSystem
{    
    /// <summary>
    /// A unit raised to a power, as one factor of a composite unit. A positive power puts it in the
    /// numerator, a negative one in the denominator, and zero in neither.
    /// </summary>
    [Serializable]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class UnitOfMeasureComponent
    {
        #region Member Variable
        private readonly UnitOfMeasure _unitOfMeasure;
        private double _power;
        #endregion

        #region Constructors
        public UnitOfMeasureComponent(UnitOfMeasure unitOfMeasure, double power)
        {
            // The unit can never be null, but any power is accepted, including zero and fractions.
            if(unitOfMeasure == null)
                throw new ArgumentNullException("unitOfMeasure");
            _unitOfMeasure = unitOfMeasure;
            _power = power;
        }
        #endregion

        #region Public Property
        /// <summary>
        /// Get the UnitOfMeasure
        /// </summary>
        public UnitOfMeasure UnitOfMeasure
        {
            get { return _unitOfMeasure; }
        }
  
        /// <summary>
        /// Get the Power
        /// </summary>
        public double Power
        {
            get { return _power; }
        }

        /// <summary>
        /// Get the Absolute Value of Power
        /// </summary>
        public double AbsPower
        {
            get { return Math.Abs(_power);}
        }

        /// <summary>
        /// Return true if the power is > 0
        /// </summary>
        public bool Numerator
        {
            get { return _power > 0; }
        }

        /// <summary>
        /// Return true if the power is < 0
        /// </summary>
        public bool Denominator
        {
            get { return _power < 0; }
        }
        #endregion

        #region Internal Methods
        /// <summary>
        /// add power to the existing power
        /// </summary>
        /// <param name="power">power to add</param>
        internal void AddPower(double power)
        {
            // Adding powers combines repeated factors. For example, m^2 plus m^-1 gives m^1.
            _power += power;
        }
        #endregion
         #region Internal Function
        /// <summary>
        /// Invert the Power. This function is used by the numerator and denominator building
        /// routines.
        /// </summary>
        internal void InvertPower()
        {
            // Inverting the power moves the factor between numerator and denominator. For example,
            // s^2 becomes s^-2.
            _power = -_power;
        }
        #endregion

    }
}

/*
 * Models a fertilizer product as a Product that also carries an EPA registration number, a
 * material class and a required FertilizerType. Both constructors and the FertilizerType setter
 * reject null, so a constructed Fertilizer always holds a type. A new instance starts with an
 * empty registration number and a Solid material class. Bucket lookups go through
 * Product.GetBucketType, which reports Product rather than Fertilizer.
 */
using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Holds information describing fertilizers used as input in the GPS
    /// system.
    /// </summary>
    public class Fertilizer : Product
    {
        // internal properties
        #region private

        private string _EPARegNumber = String.Empty;
        /// <summary>
        /// Starts as Solid and nothing here derives it from the fertilizer type, so a liquid
        /// fertilizer needs MaterialClass set explicitly.
        /// </summary>
        private CommonModelMaterialClass _materialClass = CommonModelMaterialClass.Solid;
        private FertilizerType _fertilizerType;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary> 
        public Fertilizer(FertilizerType fertilizerType) : base()
        {
            if (fertilizerType == null)
                throw new System.ArgumentNullException(Models.FertilizerType);

            _fertilizerType = fertilizerType;
        }

        /// <summary>
        /// Constructor.
        /// </summary> 
        public Fertilizer(FertilizerType fertilizerType, int tag, string displayName, string longName)
            : base(tag, displayName, longName)
        {
            if (fertilizerType == null)
                throw new System.ArgumentNullException(Models.FertilizerType);

            _fertilizerType = fertilizerType;
        }

        #endregion

        // Accessors
        #region Accessors
        /// <summary>
        /// EPA Registration Number, used for reporting.
        /// </summary> 
        public string EPARegNumber
        {
            get
            {
                return _EPARegNumber;
            }
            set
            {
                // Null throws with the parameter name EPARegistrationNumber, which differs from
                // the property name.
                if (value == null)
                    throw new System.ArgumentNullException("EPARegistrationNumber");
                else
                    _EPARegNumber = RallaRia.Utilities.StringValidation.MakeValidLegacyString(value);
                // The limit applies to the cleaned string, so a value that is 35 characters after
                // MakeValidLegacyString keeps only its first 30.
                if (_EPARegNumber.Length > 30)
                    _EPARegNumber = _EPARegNumber.Substring(0, 30);
            }
        }

        /// <summary>
        /// A unique int corrosponding to Solid of Liquid.
        /// </summary>
        public CommonModelMaterialClass MaterialClass
        {
            get
            {
                return _materialClass;
            }
            set
            {
                _materialClass = value;
            }
        }


        /// <summary>
        /// The type of the fertilizer.
        /// </summary> 
        public FertilizerType FertilizerType
        {
            get
            {
                return _fertilizerType;
            }
            set
            {
                // Same null rule as the constructors, which keeps the type non-null for the
                // object's whole life.
                if (value == null)
                    throw new System.ArgumentNullException(Models.FertilizerType);

                _fertilizerType = value;
            }
        }
        #endregion
    }
}

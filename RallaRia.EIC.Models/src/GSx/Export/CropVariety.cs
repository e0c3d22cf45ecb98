using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RepresentationSystem = RallaRia.RepresentationSystem;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Represents a crop variety.  Parent should be a Crop instance.
    /// </summary>
    public class CropVariety : Product
    {
        #region Internal Variables
        private Crop _crop;
        private string _brand = string.Empty;
        private string _seedSize = string.Empty;
        private RepresentationSystem.VariableNumber _weightPer1000Seed;
        private VarietyLotCollection _varietyLotCollection = new VarietyLotCollection();
        #endregion

        #region Constructors
        /// <summary>
        /// Constructor
        /// </summary>
        public CropVariety(Crop crop)
        {
            // A variety must always have a parent crop; the constructors and the setter all reject
            // null.
            if (crop == null)
              throw new System.ArgumentNullException(Models.Crop);

            _crop = crop;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public CropVariety(Crop crop, int tag, string displayName, string longName)
            : base(tag, displayName, longName)
        {
          if (crop == null)
            throw new System.ArgumentNullException(Models.Crop);

          _crop = crop;
        }
        #endregion

        #region Accessors

        /// <summary> 
        /// Accessor for the CropVariety.Crop
        /// </summary>
        /// <returns>A crop which is the parent crop for this crop variety.</returns>
        public Crop Crop
        {
            get
            {
              return _crop;
            }
            set
            {
              if (value == null)
                throw new System.ArgumentNullException(Models.Crop);

              _crop = value;
            }
        }


        /// <summary>
        /// The brand (also called the proprietary brand name).
        /// </summary>
        public string Brand
        {
          get
          {
            return _brand;
          }

          set
          {
              if (value == null)
                  throw new System.ArgumentNullException(Models.Brand);
              else
                  _brand = RallaRia.Utilities.StringValidation.MakeValidLegacyString(value);
                  // The brand is cut to 30 characters after normalisation, so a longer brand is
                  // silently truncated.
                  if (_brand.Length > 30)
                      _brand = _brand.Substring(0, 30);
          }
        }

        /// <summary>
        /// How the seed is sized (for example planter plate Hole sizes 8
        /// inches).
        /// </summary>
        public string SeedSize
        {
          get
          {
            return _seedSize;
          }

          set
          {
            if (value == null)
              throw new System.ArgumentNullException(Models.SeedSize);
            else
              _seedSize = RallaRia.Utilities.StringValidation.MakeValidLegacyString(value);
              // The seed size is cut to 30 characters after legacy-string normalisation.
              if (_seedSize.Length > 30)
                  _seedSize = _seedSize.Substring(0, 30);
          }
        }

        /// <summary>
        /// The average weight of 1000 seeds of this product. 
        /// </summary>
        public RepresentationSystem.VariableNumber WeightPer1000Seed
        {
          get
          {
            return _weightPer1000Seed;
          }

          set
          {
            // A null weight is rejected, but the field starts as null until it is first assigned.
            if(value == null)
              throw new System.ArgumentNullException("WeightPer1000Seed");
            _weightPer1000Seed = value;
          }
        }

        /// <summary>
        /// Gets a list of VarietyLot.
        /// </summary>
        public VarietyLotCollection VarietyLotCollection
        {
          get
          {
            return _varietyLotCollection;
          }
        }
        #endregion
    }
}

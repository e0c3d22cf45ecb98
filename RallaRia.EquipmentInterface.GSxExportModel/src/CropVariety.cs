/*
 * Describes a variety of a crop as a Product, so its bucket type is Product rather than
 * CropVariety. Each variety must point at a non-null Crop, which both constructors and the Crop
 * setter check. Brand and seed size are cleaned with MakeValidLegacyString and then capped at 30
 * characters. The weight per 1000 seed starts unset, and once assigned it cannot be set back to
 * null.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class CropVariety : Product
    {
        
        private Crop _crop;
        private string _brand = String.Empty;
        /// <summary>
        /// Null until WeightPer1000Seed is assigned; because the setter refuses null, readers must
        /// allow for null only before the first assignment.
        /// </summary>
        private VariableNumber _weightPer1000Seed;
        /// <summary>
        /// Owned list of lots, created with the variety and never replaced, since the property has
        /// no setter.
        /// </summary>
        private VarietyLotCollection _varietyLotCollection = new VarietyLotCollection();
        private string _seedSize = String.Empty;

        /// <summary>
        /// Uses Product's parameterless constructor, so tag and names keep their BaseInfo defaults.
        /// Only the crop reference is stored; the variety is not added to
        /// crop.CropVarietyCollection here.
        /// </summary>
        public CropVariety(Crop crop)
        {   
            if(crop == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
            }
            _crop = crop;
        }
        
        public CropVariety(Crop crop, int tag, string displayName, string longName) : base(tag, displayName, longName)
        {       
            if(crop == null) 
            {
                ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
            }
            _crop = crop;      
        }
        
        public Crop Crop 
        { 
            get
            {
                return _crop;
            }
            set 
            {  
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Crop));
                }
                _crop = value;
            }
        }
        
        public string Brand
        { 
            get
            {
                return _brand; 
            } 
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.Brand));
                }

                // Cleaning happens before truncation: a brand that is still 40 characters after
                // cleaning is cut to its first 30.
                _brand = value.MakeValidLegacyString();

                if (_brand.Length > 30)
                {
                    _brand = _brand.Substring(0, 30);
                }
            }
        }
        
        public string SeedSize
        { 
            get
            {
                return _seedSize;
            }
            set
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException(Strings.SeedSize));
                }
                // Same clean-then-cap rule as Brand, with the same 30-character limit.
                _seedSize = value.MakeValidLegacyString();

                if (_seedSize.Length > 30)
                {
                    _seedSize = _seedSize.Substring(0, 30);
                }
            }
        }
        
        public VariableNumber WeightPer1000Seed
        {
            get
            {
                return _weightPer1000Seed;
            }
            set 
            {
                if(value == null) 
                {
                    ExceptionManager.Throw(new ArgumentNullException("WeightPer1000Seed"));
                }
                _weightPer1000Seed = value; 
            }
        }
        
        public VarietyLotCollection VarietyLotCollection
        {
            get
            {
                return _varietyLotCollection;                
            }
        }
    }
}

/*
 * Models a crop with optional standard moisture and standard crop-weight numbers, plus two owned
 * collections: one of varieties and one of growth stages. Both numbers accept null in the
 * constructor and in their setters. The collections are created with the object and exposed
 * read-only, so callers change their contents rather than replace them.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
    public class Crop : BaseInfo, IBucketItem
    {
        private VariableNumber _stdMoisture;
        private VariableNumber _stdCropWeight;
        /// <summary>
        /// Created here, so CropVarietyCollection is never null; filling it is up to the caller,
        /// since CropVariety only keeps a back reference to its crop and does not add itself.
        /// </summary>
        private CropVarietyCollection  _cropVarietyCollection = new CropVarietyCollection();
        private CropGrowthStageCollection _cropGrowthStage = new CropGrowthStageCollection();
        
        public Crop() : base() { }

        public Crop(int tag, string displayName, string longName):base(tag, displayName, longName) { }

        /// <summary>
        /// The moisture and weight numbers are stored without checks, so either may be null.
        /// </summary>
        public Crop(int tag, string displayName, string longName, 
            VariableNumber stdMoisture, VariableNumber stdCropWeight)
            : base(tag, displayName, longName) 
        { 
            _stdMoisture = stdMoisture;
            _stdCropWeight = stdCropWeight;
        }

        public VariableNumber StdMoisture 
        { 
            get 
            {
                return _stdMoisture;
            }
            set 
            {
                _stdMoisture = value;                                     
            }
        }
        
        public VariableNumber StdCropWeight 
        { 
            get 
            {
                return _stdCropWeight;
            }
            set 
            {
                _stdCropWeight = value;                                     
            }
        }
        
        public CropVarietyCollection CropVarietyCollection 
        {
            get
            {
                return _cropVarietyCollection;
            }
        }
        
        public CropGrowthStageCollection CropGrowthStage 
        {
            get
            { 
                return _cropGrowthStage; 
            }
        }
        
        public Type GetBucketType()
        {
            return GetType();
        }
    }
}

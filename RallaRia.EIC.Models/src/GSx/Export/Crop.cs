using System;
using RepresentationHelper = RallaRia.RepresentationReference;
using RepresentationSystem = RallaRia.RepresentationSystem;

using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Represents a kind of crop.
    /// </summary>
    public class Crop : BaseInfo, IBucketItem
    {
        #region Internal Variables
        private RepresentationSystem.VariableNumber _stdMoisture;
        private RepresentationSystem.VariableNumber _stdCropWeight;
        /// <summary>
        /// The variety and growth-stage collections are created with the crop and exposed without
        /// setters, so they are never null and are never replaced.
        /// </summary>
        private CropVarietyCollection _cropVarietyCollection = new CropVarietyCollection();
        private CropGrowthStageCollection _cropGrowthStage = new CropGrowthStageCollection();
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor.
        /// </summary>
        public Crop() : base() { }
        /// <summary>
        /// Constructor.
        /// </summary>
        public Crop(int tag, string displayName, string longName)
            : base(tag, displayName, longName)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public Crop(int tag, string displayName, string longName, RepresentationSystem.VariableNumber stdMoisture, RepresentationSystem.VariableNumber stdCropWeight)
            : base(tag, displayName, longName)
        {
            // Both standard values may be null; no check is made here or in the setters.
            _stdMoisture = stdMoisture;
            _stdCropWeight = stdCropWeight;
        }
        #endregion

        #region Accessors
        /// <summary>
        /// The percent moisture of the crop when at standard weight 
        /// (the weight that is considered to be one bushel).
        /// </summary>
        public RepresentationSystem.VariableNumber StdMoisture
        {
            get { return _stdMoisture; }
            set { _stdMoisture = value; }
        }

        /// <summary>
        /// The weight of the crop that is treated as one Bushel.
        /// </summary>
        public RepresentationSystem.VariableNumber StdCropWeight
        {
            get { return _stdCropWeight; }
            set { _stdCropWeight = value; }
        }

        /// <summary>
        /// The mutable list of CropVariety object that are members of this crop.
        /// </summary>
        public CropVarietyCollection CropVarietyCollection
        {
            get
            {
                return _cropVarietyCollection;
            }
        }

        /// <summary>
        /// The mutable list of crop growth stages that are members of this crop.
        /// </summary>
        public CropGrowthStageCollection CropGrowthStage
        {
            get
            {
                return _cropGrowthStage;
            }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Returns the type for this components bucket.
        /// </summary>
        /// <returns></returns>
        public Type GetBucketType()
        {
            // GetType returns the runtime type, so a subclass of Crop would fall into its own
            // bucket.
            return this.GetType();
        }
        #endregion
    }
}

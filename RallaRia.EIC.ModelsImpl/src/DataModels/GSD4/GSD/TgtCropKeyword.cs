using System;
using System.Globalization;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>TgtCrop</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("tgtcrop"), RallaRia.EIC.Models.GSx.FileParser.Keyword("TgtCrop")]
    public class TgtCropKeyword : KeywordIntValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TgtCropKeyword"/> class.
        /// </summary>
        public TgtCropKeyword()
        {
            KeywordName = "TgtCrop";
        }

        #region IGSDKeyword Members

        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }

            // The crop is set only while it is unset, meaning CropId is 0 or NoCrop. A later
            // TgtCrop line does not override a crop already set.
            if ((reader.Crop.CropId == 0) || (reader.Crop.CropId == (int)FundamentalCropIdentifiers.NoCrop))
            {
                reader.Crop.CropId = Value;
                // A StdCropWeight stored before the crop was known may have used the bushel
                // representation. It is rebuilt from its source value to match the new crop, for
                // example 480 lb per bushel becomes 480 lb per bale for cotton.
                if (reader.Crop.StdCropWeight != null)
                {
                    // Need to check if the stdcropweight is of the correct representation, if not, create it
                    if ((reader.Crop.CropId == (int)FundamentalCropIdentifiers.Cotton) && (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightBale.DomainID, true, CultureInfo.InvariantCulture) != 0))
                    {
                        UnitOfMeasure uomkgm1000 = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                        reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightBale, uomkgm1000, reader.Crop.StdCropWeight.SourceValue);
                    }
                    else if ((reader.Crop.CropId != (int)FundamentalCropIdentifiers.Cotton) && (String.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightVolume.DomainID, true, CultureInfo.InvariantCulture) != 0))
                    {
                        UnitOfMeasure uombu = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                        reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightVolume, uombu, reader.Crop.StdCropWeight.SourceValue);
                    }

                }
            }
        }
        #endregion
    }
}

using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>StdCropWeight</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("StdCropWeight"), RallaRia.EIC.Models.GSx.FileParser.Keyword("stdcropweight")]
    public class StdCropWeightKeyword : KeywordDoubleValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="StdCropWeightKeyword"/> class.
        /// </summary>
        public StdCropWeightKeyword()
        {
            KeywordName = "StdCropWeight";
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

            // The representation is crop specific: cotton uses weight per bale, other crops weight per bushel.
            // The file's unit of measure is passed as the source unit of measure.
            if (reader.Crop.CropId == (int)FundamentalCropIdentifiers.Cotton)
            {
                UnitOfMeasure uombale = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
                // The raw file value is kept as the source value in pounds per bale.
                reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightBale,uombale, Value);
            }
            else
            {
                UnitOfMeasure uomvolume = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
                // The raw file value is kept as the source value in pounds per bushel.
                reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightVolume, uomvolume, Value);
            }
        }
        #endregion
    }
}

using System;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>SeedSize</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("seedsize"), RallaRia.EIC.Models.GSx.FileParser.Keyword("SeedSize")]
    public class SeedSizeKeyword : KeywordStringValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SeedSizeKeyword"/> class.
        /// </summary>
        public SeedSizeKeyword()
        {
            // The two Keyword attributes above map both the lower-case and the mixed-case
            // spellings of the keyword to this class.
            KeywordName = "SeedSize";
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
            // A task region holds a single load; any load of another type is replaced by a new
            // SeedingLoad, so values stored on the old load are dropped.
            if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
            {
                reader.ActiveTaskRegion.Load = new SeedingLoad();
            }
            ((SeedingLoad)reader.ActiveTaskRegion.Load).SeedSize = Value;
        }
        #endregion
    }
}

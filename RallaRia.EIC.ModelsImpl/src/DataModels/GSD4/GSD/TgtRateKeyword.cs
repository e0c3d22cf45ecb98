using System;
using RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>TgtRate</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("TgtRate"), RallaRia.EIC.Models.GSx.FileParser.Keyword("tgtrate")]
    public class TgtRateKeyword : GSDKeyword
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TgtRateKeyword"/> class.
        /// </summary>
        public TgtRateKeyword()
        {
            // The keyword is recognized so parsing can continue past it; Store records nothing.
            KeywordName = "TgtRate";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            // Store keeps no data for this keyword; only the null check runs.
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }
        }
        #endregion
    }
}

using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>UnitSerialNumberKeyword</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("unitserialnumber"), RallaRia.EIC.Models.GSx.FileParser.Keyword("UnitSerialNumber")]
    public class UnitSerialNumberKeyword : GSDKeyword
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UnitSerialNumberKeyword"/> class.
        /// </summary>
        public UnitSerialNumberKeyword()
        {
            // Recognizing this keyword lets files that contain it be read without stopping on an
            // unknown keyword.
            KeywordName = "UnitSerialNumber";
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

            // does nothing as this keyword is not in the specification. Added it to handle an unknown
            // keyword that some GSD files contain.
        }
        #endregion
    }
}

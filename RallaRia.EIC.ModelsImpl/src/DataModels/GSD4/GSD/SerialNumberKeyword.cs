using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>SerialNumber</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("serialnumber"), RallaRia.EIC.Models.GSx.FileParser.Keyword("SerialNumber")]
    public class SerialNumberKeyword : KeywordStringValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SerialNumberKeyword"/> class.
        /// </summary>
        public SerialNumberKeyword()
        {
            KeywordName = "SerialNumber";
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
            // The serial number is stored on the reader's machine as the mapping processor serial
            // number, not on the task or task region.
            reader.Machine.MappingProcessorSerialNumber = Value;
        }
        #endregion
    }
}

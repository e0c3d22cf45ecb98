using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.FileParser;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Treated</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("Treated"), RallaRia.EIC.Models.GSx.FileParser.Keyword("treated")]
    public class TreatedKeyword : GSDKeyword
    {
        /// <summary>
        /// Planted is the default only until Process runs; any value that cannot be parsed throws
        /// instead of keeping the default.
        /// </summary>
        Treated _treated = Treated.Planted;

        /// <summary>
        /// Initializes a new instance of the <see cref="TreatedKeyword"/> class.
        /// </summary>
        public TreatedKeyword()
        {
            KeywordName = "Treated";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Processes the keyword text.
        /// </summary>
        /// <param name="parser">The <see cref="Parser"/> that is calling this method.</param>
        /// <param name="parameters">The keyword value.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            try
            {
                // The whole parameter text must match a Treated member name, ignoring case.
                _treated = (Treated)Enum.Parse(typeof(Treated), Parameters, true); // ignore case
            }
            catch
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Strings.UnexpectedTreatedValue, KeywordName, Parameters));
            }
        }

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

            // A load of another type is replaced by a new SeedingLoad, the same way
            // SeedSizeKeyword does it.
            if (!(reader.ActiveTaskRegion.Load is SeedingLoad))
            {
                reader.ActiveTaskRegion.Load = new SeedingLoad();
            }
            ((SeedingLoad)reader.ActiveTaskRegion.Load).Treated = _treated;
        }
        #endregion
    }
}

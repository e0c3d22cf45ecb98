/*
 * Handles the altitude keyword by parsing its argument as a whole number and exposing it through
 * Altitude, which reads zero until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("altitude")]
    [Keyword("Altitude")]
    public class AltitudeKeyword : IKeyword
    {
        #region Members
        private string _keywordName;
        private string _parameters;

        private int _altitude;
        #endregion

        #region Properties

        public String KeywordName
        {
            get
            {
                return _keywordName;
            }

            set
            {
                _keywordName = value;
            }
        }

        public String Parameters
        {
            get
            {
                return _parameters;
            }

            set
            {
                _parameters = value;
            }
        }

        public int Altitude
        {
            get
            {
                return _altitude;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            // The untrimmed text is recorded first, so Parameters is set even when the checks
            // below throw.
            Parameters = parameters;
            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // The invariant culture keeps parsing independent of the machine locale. For example,
            // "  -12 " trims to "-12" and yields -12. Non-numeric text throws FormatException, and
            // values outside the Int32 range throw OverflowException.
            _altitude = Convert.ToInt32(args, CultureInfo.InvariantCulture);
        }
    }
}

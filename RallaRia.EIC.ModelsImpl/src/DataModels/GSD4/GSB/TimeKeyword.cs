/*
 * Handles the time keyword by parsing its argument as an Int32 exposed through Time, with no unit
 * applied here. Time reads zero until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("time")]
    [Keyword("Time")]
    public class TimeKeyword : IKeyword
    {
        #region Members
        private string _keywordName;
        private String _parameters;

        private int _time;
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

        public int Time
        {
            get
            {
                return _time;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            // The original text is saved first, so it remains in Parameters when the checks below
            // throw.
            Parameters = parameters;
            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // Whitespace is trimmed before parsing, so " 930 " yields 930. Text that is not an
            // integer makes Convert throw FormatException, and text beyond the Int32 range makes
            // it throw OverflowException.
            _time = Convert.ToInt32(args, CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Handles the date keyword by parsing its argument into a DateTime exposed through Date, which
 * holds DateTime's default value until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("date")]
    [Keyword("Date")]
    public class DateKeyword : IKeyword
    {
        #region Members
        private String _keywordName;
        private String _parameters;

        private DateTime _date;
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

        public DateTime Date
        {
            get
            {
                return _date;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            Parameters = parameters;

            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // The trimmed text must be exactly eight digits, four for the year then two each for
            // month and day, with no separators. Any other shape, or a calendar date that cannot
            // exist, throws FormatException. The result has no time part and DateTimeKind
            // Unspecified.
            _date = DateTime.ParseExact(args, "yyyyMMdd", CultureInfo.InvariantCulture);

        }
    }
}

/*
 * Handles the serial number keyword by parsing its argument as a 64-bit integer exposed through
 * SerialNumber, which reads zero until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("serialnumber")]
    [Keyword("SerialNumber")]
    public class SerialNumberKeyword : IKeyword
    {
        #region Members
        private String _keywordName;
        private String _parameters;

        private long _serialNumber;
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

        public long SerialNumber
        {
            get
            {
                return _serialNumber;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            // The raw argument stays in Parameters even when the parsing below fails.
            Parameters = parameters;
            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // Parsing to Int64 accepts serial numbers above the Int32 limit of 2147483647; for
            // example, " 5000000000 " trims and yields 5000000000. Non-numeric text throws
            // FormatException, and values beyond the Int64 range throw OverflowException.
            _serialNumber = Convert.ToInt64(args, CultureInfo.InvariantCulture);
        }
    }
}

/*
 * Handles the diff keyword by accepting only the switch values on and off and keeping the accepted
 * text in Diff, which stays null until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("diff")]
    [Keyword("Diff")]
    public class DiffKeyword : IKeyword
    {
        #region Members
        private const String _diffOn = "on";
        private const String _diffOff = "off";
        private String _keywordName;
        private String _parameters;

        private String _diff;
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

        public String Diff
        {
            get
            {
                return _diff;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            // The raw text is recorded before validation, so Parameters holds it even when the
            // argument is rejected.
            Parameters = parameters;
            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // The comparison is case-sensitive, so "on" and "off" pass after trimming while "On"
            // or "OFF" lead to the DiffParametersInvalid exception. A rejected call leaves any
            // earlier Diff value unchanged.
            if ((String.Compare(args, _diffOn, false, CultureInfo.InvariantCulture) == 0) ||
                (String.Compare(args, _diffOff, false, CultureInfo.InvariantCulture) == 0))
            {
                _diff = args;
            }
            else
            {
                throw new ArgumentException(Strings.DiffParametersInvalid, "parameters");
            }
        }
    }
}

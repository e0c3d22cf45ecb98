/*
 * Handles the source keyword by accepting only the values Field or JDmap and keeping the accepted
 * text in Source, which is null until Process succeeds.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("Source")]
    [Keyword("source")]
    public class SourceKeyword : IKeyword
    {
        #region Members
        private const String _sourceField = "Field";
        private const String _sourceJDMap = "JDmap";
        private String _keywordName;
        private String _parameters;

        private String _source;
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

        public String Source
        {
            get
            {
                return _source;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            // Parameters is assigned before validation, so it keeps the raw text even when the
            // value is rejected.
            Parameters = parameters;
            String args = parameters;
            args = args.Trim();
            if (args.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // The invariant-culture comparison is case-sensitive, so after trimming "Field" and
            // "JDmap" pass, while "field" or "JDMap" throw ArgumentException with
            // InvalidParameters. A rejected call leaves any earlier Source value unchanged.
            if ((String.Compare(_sourceField, args, false, CultureInfo.InvariantCulture) == 0) ||
                (String.Compare(_sourceJDMap, args, false, CultureInfo.InvariantCulture) == 0))
            {
                _source = args;
            }
            else
            {
                throw new ArgumentException(Strings.InvalidParameters, "parameters");
            }
        }
    }
}

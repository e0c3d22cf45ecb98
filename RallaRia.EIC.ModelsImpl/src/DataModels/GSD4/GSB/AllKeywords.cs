/*
 * Handles the lat, lon and sequence keywords in both spellings by keeping the raw text that
 * follows the keyword, without parsing it.
 */
using System;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("lat")]
    [Keyword("Lat")]
    [Keyword("Lon")]
    [Keyword("lon")]
    [Keyword("Sequence")]
    [Keyword("sequence")]
    public class AllKeywords : IKeyword
    {
        #region Members
        private String _keywordName;
        private String _parameters;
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
        #endregion

        /// <summary>
        /// Stores the argument exactly as given, with no trimming or validation, so any text is
        /// accepted, including an empty string.
        /// </summary>
        public void Process(Parser parser, String parameters)
        {
            Parameters = parameters;
        }
    }
}

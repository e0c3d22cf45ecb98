/*
 * Handles the satellites keyword by reading a space-separated list of integer satellite numbers
 * into an ArrayList and returning them as an int array through Satellites.
 */
using System;
using System.Collections;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("satellites")]
    [Keyword("Satellites")]
    public class SatellitesKeyword : IKeyword
    {
        #region Members
        private const char _parametersDelimeter = ' ';
        private String _keywordName;
        private String _parameters;

        /// <summary>
        /// Process only appends to this list, so calling it twice on one instance accumulates both
        /// lists.
        /// </summary>
        private ArrayList _satellites = new ArrayList();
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

        public int[] Satellites
        {
            get
            {
                // Builds a new array on every read, so changing the returned array does not touch
                // the stored list. The boxed Int32 values copy straight into the int array.
                int[] satellites = new int[_satellites.Count];
                _satellites.CopyTo(satellites);
                return satellites;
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
            // Only the space character separates entries, and empty entries are dropped, so "3  7
            // 12" gives 3, 7 and 12 in that order. A token that is not an integer throws partway
            // through, and the numbers added before it stay in the list.
            String[] satellites = args.Split(new char[] { _parametersDelimeter }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < satellites.Length; i++)
            {
                _satellites.Add(Convert.ToInt32(satellites[i], CultureInfo.InvariantCulture));
            }
        }
    }
}

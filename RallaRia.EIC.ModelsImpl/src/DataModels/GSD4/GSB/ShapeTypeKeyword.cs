/*
 * Handles the shape type keyword by splitting its argument into a shape name and an optional
 * integer feature type, exposed through ShapeType and FeatureType.
 */
using System;
using System.Globalization;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSB
{
    [Keyword("ShapeType")]
    [Keyword("shapetype")]
    public class ShapeTypeKeyword : IKeyword
    {
        #region Members
        private String _keywordName;
        private String _parameters;

        private String _shapeType;
        /// <summary>
        /// -1 marks that no feature type was given, and it stays -1 when Process sees only one
        /// token.
        /// </summary>
        private int _featureType = -1;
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

        public String ShapeType
        {
            get
            {
                return _shapeType;
            }
        }

        public int FeatureType
        {
            get
            {
                return _featureType;
            }
        }
        #endregion

        public void Process(Parser parser, String parameters)
        {
            Parameters = parameters;
            parameters = parameters.Trim();
            if (parameters.Length == 0)
            {
                throw new ArgumentException(Strings.CanNotProcessEmptyParameters, "parameters");
            }
            // Splitting keeps empty entries, so the name is whatever comes before the first space.
            // "Polygon 4" gives Polygon and 4, "Polygon" gives Polygon and -1, and any tokens
            // after the second are ignored. With two spaces in a row the second token is empty and
            // Convert throws FormatException.
            String[] args = parameters.Split(' ');
            _shapeType = args[0];
            if (args.Length > 1)
            {
                _featureType = Convert.ToInt32(args[1], CultureInfo.InvariantCulture);
            }
        }
    }
}

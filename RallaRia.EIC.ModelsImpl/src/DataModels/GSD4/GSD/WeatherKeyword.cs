using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Weather</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("weather"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Weather")]
    public class WeatherKeyword : GSDKeyword
    {
        Sky _skyCondition = Sky.Cloudy;

        /// <summary>
        /// Initializes a new instance of the <see cref="WeatherKeyword"/> class.
        /// </summary>
        public WeatherKeyword()
        {
            KeywordName = "Weather";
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

            // Spaces are removed so that input like "Partly Cloudy" can match the PartlyCloudy
            // member.
            Parameters = Parameters.Replace(" ", "");

            try
            {
                _skyCondition = (Sky)Enum.Parse(typeof(Sky), Parameters, true); // ignore case
            }
            catch
            {
                throw new ArgumentException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    Strings.UnexpectedSkyValue, KeywordName, Parameters));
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

            DefinedRepresentation skyCondition = (RepresentationManager.Instance.Representations["dtSkyCondition"]) as DefinedRepresentation;

            // Cloudy is the fallback for any Sky value that none of the cases below handle.
            string skyMember = "dtiCloudy";
            switch (_skyCondition)
            {
                case Sky.Cloudy: skyMember = "dtiCloudy"; break;
                case Sky.PartlyCloudy: skyMember = "dtiPartlyCloudy"; break;
                case Sky.Rain: skyMember = "dtiRain"; break;
                case Sky.Snow: skyMember = "dtiSnow"; break;
                case Sky.Sunny: skyMember = "dtiSunny"; break;
            }
            
            EnumerationMember member = skyCondition.EnumerationMembers[skyMember];

            // Sky condition is kept in the infrequently changing data map, not on the task region.
            reader.InfrequentlyChangingDataMap.SetSky(new DefinedTypeValue(skyCondition, member));
        }
        #endregion
    }
}

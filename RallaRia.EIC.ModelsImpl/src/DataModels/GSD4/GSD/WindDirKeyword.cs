using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Import;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>WindDir</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("winddir"), RallaRia.EIC.Models.GSx.FileParser.Keyword("WindDir")]
    public class WindDirKeyword : KeywordBaseNumberValue
    {
        /// <summary>
        /// Wind direction in the file is in degrees; only the source value is used to choose a
        /// compass sector.
        /// </summary>
        UnitOfMeasure _uomArcDeg = UnitSystemManager.Instance.UnitOfMeasures["arcdeg"];  // used to convert the source value

        /// <summary>
        /// Initializes a new instance of the <see cref="WindDirKeyword"/> class.
        /// </summary>
        public WindDirKeyword()
        {
            KeywordName = "WindDir";
        }

        #region IBaseNumberKeyword Members
        /// <summary>
        /// Gets the <see cref="T:UnitOfMeasure"/> used by the keyword value in the file.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomArcDeg;
            }
        }
        #endregion

        #region IGSDKeyword Members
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

            DefinedRepresentation windDirection = (RepresentationManager.Instance.Representations["dtWindDirection"]) as DefinedRepresentation;

            // North is the result when no branch matches.
            string windMember = "dtiWindDirectionN";
            // Exact multiples of 90° map to N, E, S or W, and each open range between them maps to
            // NE, SE, SW or NW. For example, 45° gives NE and 200° gives SW.
            if (Value.SourceValue == 0.0f || Value.SourceValue == 360.0f)
            {
                windMember = "dtiWindDirectionN";
            }
            else if (Value.SourceValue > 0.0f && Value.SourceValue < 90.0f)
            {
                windMember = "dtiWindDirectionNE";
            }
            else if (Value.SourceValue == 90.0f)
            {
                windMember = "dtiWindDirectionE";
            }
            else if (Value.SourceValue > 90.0f && Value.SourceValue < 180.0f)
            {
                windMember = "dtiWindDirectionSE";
            }
            else if (Value.SourceValue == 180.0f)
            {
                windMember = "dtiWindDirectionS";
            }
            else if (Value.SourceValue > 180.0f && Value.SourceValue < 270.0f)
            {
                windMember = "dtiWindDirectionSW";
            }
            else if (Value.SourceValue == 270.0)
            {
                windMember = "dtiWindDirectionW";
            }
            else if (Value.SourceValue > 270.0f && Value.SourceValue < 360.0f)
            {
                windMember = "dtiWindDirectionNW";
            }

            EnumerationMember member = windDirection.EnumerationMembers[windMember];

            reader.InfrequentlyChangingDataMap.SetWindDir(new DefinedTypeValue(windDirection, member));
        }
        #endregion
    }
}

using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Width</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("width"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Width")]
    public class WidthKeyword : KeywordVariableNumberValue
    {
        /// <summary>
        /// Width in the file is in centimetres.
        /// </summary>
        UnitOfMeasure _uomCm = UnitSystemManager.Instance.UnitOfMeasures["cm"];

        /// <summary>
        /// Initializes a new instance of the <see cref="WidthKeyword"/> class.
        /// </summary>
        public WidthKeyword()
        {
            KeywordName = "Width";
        }

        #region IVariableNumberKeyword Members
        /// <summary>
        /// Gets the <see cref="T:UnitOfMeasure"/> used by the keyword value in the file.
        /// </summary>
        protected override UnitOfMeasure SourceUnitOfMeasure
        {
            get
            {
                return _uomCm;
            }
        }

        /// <summary>
        /// Gets the variable representation of the keyword value.
        /// </summary>
        protected override VariableRepresentation Representation
        {
            get
            {
                return RepresentationInstanceList.vrEquipmentWidth;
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

            // The region is cloned only when points are already assigned and the width actually
            // changes, so repeating the same width keeps the current region.
            if (reader.PointsAssignedToTaskRegion && !AreEqual(reader.ActiveTaskRegion.Width, Value))
            {
                reader.CloneTaskRegion();

            }

            reader.ActiveTaskRegion.Width = Value;
        }
        #endregion
    }
}

/*
 * Nested data holder that wraps a BaseNumber with a data type index and counts as null when no
 * number is held.
 */
using RallaRia.VALVIDEX.SpatialTools.Common;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
    /// <summary>
    /// An ICSpatialValue containing a UnitOfMeasure
    /// </summary>
    public partial class SpatialICValueNumber : ICSpatialValue, ISpatialValueNumber
    {
        internal class NumberData : SpatialValueData
        {
            private BaseNumber m_value;

            /// <summary>
            /// The number is stored as given, and a null argument makes the entry null.
            /// </summary>
            internal NumberData(int dataTypeIndex, BaseNumber value)
                : base(dataTypeIndex)
            {
                m_value = value;
            }

            /// <see cref="ISpatialValueNumber.Value"/>
            public BaseNumber Value
            {
                get { return m_value; }
            }

            /// <see cref="ISpatialValueNumber.IsNull"/>
            public override bool IsNull
            {
                get
                {
                    // Null state follows the stored reference; there is no separate flag as in
                    // Int32Data.
                    return null == Value;
                }
            }

        }
    }
}

/*
 * Nested data holder that wraps a VariableNumber with a data type index, reporting null when no
 * VariableNumber is held.
 */
using RallaRia.VALVIDEX.SpatialTools.Common;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
    /// <summary>
    /// An ICSpatialValue containing a RepresentationNumber
    /// </summary>
    public partial class SpatialICValueRepresentationNumber : ICSpatialValue, ISpatialValueRepresentationNumber
    {
        internal class RepresentationNumberData : SpatialValueData
        {
            /// <summary>
            /// Only field; both Value and IsNull read it.
            /// </summary>
            private VariableNumber m_value;

            /// <summary>
            /// The index is passed to the SpatialValueData base; the VariableNumber is stored as
            /// given, with null allowed.
            /// </summary>
            internal RepresentationNumberData(int dataTypeIndex, VariableNumber value)
                : base(dataTypeIndex)
            {
                m_value = value;
            }

            /// <see cref="ISpatialValueRepresentationNumber.Value"/>
            public VariableNumber Value
            {
                get { return m_value; }
            }

            /// <see cref="ISpatialValueNumber.IsNull"/>
            public override bool IsNull
            {
                get
                {
                    // IsNull is true exactly when the constructor received null.
                    return null == Value;
                }
            }

        }
    }
}

/*
 * Nested data holder that wraps a DefinedTypeValue with a data type index and reports null when no
 * value is held.
 */
using System;

using RallaRia.VALVIDEX.SpatialTools.Common;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{
    /// <summary>
    /// An ICSpatialValue containing a Defined Type
    /// </summary>
    public partial class SpatialICValueDefinedType : ICSpatialValue, ISpatialValueDefinedType
    {
        internal class DefinedTypeData : SpatialValueData
        {
            private DefinedTypeValue m_value;

            /// <summary>
            /// The index goes to the SpatialValueData base; the value is stored as given and may be
            /// null.
            /// </summary>
            internal DefinedTypeData(int dataTypeIndex, DefinedTypeValue value)
                : base(dataTypeIndex)
            {
                m_value = value;
            }

            /// <see cref="ISpatialValueDefinedType.Value"/>
            public DefinedTypeValue Value
            {
                get { return m_value; }
            }

            /// <see cref="ISpatialValueDefinedType.IsNull"/>
            public override bool IsNull
            {
                get
                {
                    // Null state is derived from the reference itself, so no separate flag is
                    // kept.
                    return null == Value;
                }
            }

        }
    }
}

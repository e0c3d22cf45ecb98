/*
 * Nested data holder for an Int32 with a data type index; because an int cannot be null, a
 * separate flag records whether a value was supplied.
 */
using System;

using RallaRia.VALVIDEX.SpatialTools.Common;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;

namespace RallaRia.VALVIDEX.SpatialTools
{

    /// <summary>
    /// An ICSpatialValue containing an Int32.
    /// </summary>
    public partial class SpatialICValueInt32 : ICSpatialValue, ISpatialValueInt32
    {
        #region SpatialINT32Data auxillary class

        internal class Int32Data : SpatialValueData
        {
            private int m_value;
            private bool isNull;

            /// <summary>
            /// Both constructors pass the index to the base and also call SetSpatialValue with it
            /// before setting the fields.
            /// </summary>
            internal Int32Data(int dataTypeIndex, Int32 value)
                : base(dataTypeIndex)
            {
                SetSpatialValue(dataTypeIndex);
                m_value = value;
                isNull = false;
            }
            /// <summary>
            /// Builds a null entry: Value reads 0 and IsNull is true, so callers must check IsNull
            /// to tell it from a real zero.
            /// </summary>
            internal Int32Data(int dataTypeIndex)
                : base(dataTypeIndex)
            {
                SetSpatialValue(dataTypeIndex);
                m_value = 0;
                isNull = true;
            }

            /// <see cref="IData.Value"/>
            public int Value
            {
                get
                {
                    return m_value;
                }
            }          

            /// <see cref="IData.IsNull"/>
            public override bool IsNull
            {
                get { return isNull; }
            }
        }

        #endregion
    }
}

/*
 * Declares crop identifiers as an enum with explicit numeric values.
 */
using RallaRia.EIC.Tools.Util;

namespace RallaRia.EIC.Tools.Enums
{
    public enum CropIds
    {
        Cotton = 175
    }
}

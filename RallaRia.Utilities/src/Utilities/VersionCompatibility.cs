/*
 * Enumerates five version-compatibility outcomes, with Incompatible as the zero-valued default.
 */
namespace RallaRia.Utilities
{
    public enum VersionCompatibility
    {
        Incompatible,
        SameVersion,
        Compatible,
        PartiallyCompatible,
        UnsupportedVerisonTypeError
    }
}

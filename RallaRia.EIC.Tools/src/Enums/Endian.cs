/*
 * Byte order choices with fixed values: 0 for big, 1 for little.
 */
namespace RallaRia.EIC.Tools.Enums
{
    public enum Endian
    {
        Big = 0x00,
        Little = 0x01
    }
}

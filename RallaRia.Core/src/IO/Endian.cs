namespace RallaRia.Core.IO
{
    /// <summary>
    /// The byte order of binary data.
    /// </summary>
    public enum Endian
    {
        Big = 0x00,
        Little = 0x01
    }
}

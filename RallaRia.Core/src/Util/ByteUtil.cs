namespace RallaRia.Core.Util
{
    public static class ByteUtil
    {
        /// <summary>
        /// The byte as two upper-case hexadecimal digits.
        /// </summary>
        public static string ToHexString(this byte value)
        {
            return value.ToString("X2");
        }
    }
}

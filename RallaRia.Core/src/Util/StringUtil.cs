using System;

namespace RallaRia.Core.Util
{
    public static class StringUtil
    {
        /// <summary>
        /// True when the text is a GUID, with or without braces.
        /// </summary>
        public static bool IsGuidString(this string value)
        {
            Guid guid;
            return value != null && Guid.TryParse(value, out guid);
        }
    }
}

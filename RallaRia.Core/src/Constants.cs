using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RallaRia.Core
{
    public static class Constants
    {
        /// <summary>
        /// The characters a file name on a card may not hold: those Windows forbids (the same
        /// on every platform, since the card is written for the display).
        /// </summary>
        public static readonly IList<char> IllegalFileNameChars = new ReadOnlyCollection<char>(BuildIllegalFileNameChars());

        private static char[] BuildIllegalFileNameChars()
        {
            List<char> chars = new List<char>("\"<>|\0");
            for (char c = (char)1; c < (char)32; c++)
            {
                chars.Add(c);
            }
            chars.AddRange(":*?\\/");
            return chars.ToArray();
        }
    }
}

namespace RallaRia.EIC.Models.RCD
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    using Enums;

    ///<summary>Provides access to the standard RCD Color Table.</summary>
    public static class RcdColorTable
    {
        ///<summary>Color Table Color to use for the background color of background maps.</summary>
        public const int BackgroundMapColorIndex = 8;

        /// <summary>
        /// Holds one entry per byte value and is never modified after the static constructor.
        /// Lookups inside this class read it directly, while the public Colors property hands out
        /// copies.
        /// </summary>
        private static readonly Dictionary<byte, RcdColor> ColorMap;
        /// <summary>
        /// Filled from the VarietyColor enum values. Each value is used as a key into ColorMap.
        /// </summary>
        private static readonly List<byte> VarietyColorsIndexes;

        /// <summary>
        /// Any exception thrown here, such as from the byte[] cast, surfaces as a
        /// TypeInitializationException on first use of any member, and the type then stays unusable
        /// for the rest of the app domain.
        /// </summary>
        static RcdColorTable()
        {
            // Enum.GetValues returns a VarietyColor[]. The runtime lets it be treated as byte[]
            // only when the enum's underlying type is byte; otherwise this throws
            // InvalidCastException. Values come back sorted by unsigned magnitude, which sets the
            // order of VarietyColorIndexes and of the VarietyColors loop.
            VarietyColorsIndexes = new List<byte>((byte[])Enum.GetValues(typeof(VarietyColor)));
            // Neither initializer reads the other field, so these two assignments do not depend on
            // their order.
            ColorMap = GetRcdColorTable();
        }

        ///<summary>List of indices to colors used to represent Varieties.</summary>
        public static IList<byte> VarietyColorIndexes
        {
            // Read-only wrapper over the shared list, so callers cannot add or remove indices. The
            // list itself is never changed after construction.
            get { return VarietyColorsIndexes.AsReadOnly(); }
        }

        ///<summary>Gets a dictionary of all standard RCD colors. The dictionary key is the RCD color index value.</summary>
        public static IDictionary<byte, RcdColor> Colors
        {
            // Copies all 256 entries on every access. Changes a caller makes to the returned
            // dictionary never reach the table.
            get { return new Dictionary<byte, RcdColor>(ColorMap); }
        }

        ///<summary>
        /// Gets a dictionary of all colors from the standard RCD Color Table that are valid for use as a background
        ///     map reference color.
        ///</summary>
        ///<remarks>The dictionary key is the RCD color index value.</remarks>
        public static IDictionary<byte, RcdColor> BackgroundMapColors
        {
            get
            {
                // A new dictionary is built on every access, so callers may change it freely.
                var retval = new Dictionary<byte, RcdColor>();
                // RGB colors already accepted, used so that each distinct color appears only once
                // in the result.
                var colors = new List<Color>();

                foreach (var kvp in ColorMap)
                {
                    // Among valid entries that share a color, only the first one enumerated is
                    // kept. For example, 3 and 37 are both (0,153,153), and 9 and 21 are both
                    // (0,0,255), so each pair yields a single key. Every entry is made with
                    // Color.FromArgb, so entries with equal channels compare equal here. Contains
                    // is a linear search over at most 256 colors.
                    if (kvp.Value.IsValidBackgroundMapColor && !colors.Contains(kvp.Value.Color))
                    {
                        // The key is the index of the surviving entry; later duplicates of its
                        // color are left out.
                        retval[kvp.Key] = kvp.Value;
                        colors.Add(kvp.Value.Color);
                    }
                }

                return retval;
            }
        }

        ///<summary>
        /// Gets a dictionary of RCD table colors that can be used for Variety:
        /// 	1 - 204, 255, 0 (0xCC, 0xFF, 0x00); Yellow-green
        /// 	2 - 153, 51, 0 (0x99, 0x33, 0x00); Brown
        /// 	3 - 0, 255, 255 (0x00, 0xFF, 0xFF); Cyan
        /// 	4 - 255, 153, 102 (0xFF, 0x99, 0x66); Orange
        /// 	5 - 153, 51, 255 (0x99, 0x33, 0xFF); Purple
        /// 	6 - 153, 102, 51 (0x99, 0x66, 0x33); Light brown
        ///</summary>
        ///<remarks>The dictionary key is the RCD color index value.</remarks>
        public static IDictionary<byte, RcdColor> VarietyColors
        {
            get
            {
                var retval = new Dictionary<byte, RcdColor>();

                // Runs in enum value order, not in the order of the summary list.
                foreach (var index in VarietyColorsIndexes)
                {
                    // Indexer assignment rather than Add, so an enum with two names for one value
                    // gives a single entry instead of throwing ArgumentException. GetColor cannot
                    // fail here, because every byte is a key in ColorMap.
                    retval[index] = GetColor(index);
                }

                return retval;
            }
        }

        ///<summary>Gets the RcdColor information for a color in the Color Table using the supplied index value.</summary>
        ///<param name="colorIndex">RCD Color Table index value for the color to retrieve.</param>
        ///<returns>RcdColor instance.</returns>
        public static RcdColor GetColor(byte colorIndex)
        {
            // ColorMap has a key for every byte value from 0 through 255, so this lookup succeeds
            // for any argument.
            return ColorMap[colorIndex];
        }

        ///<summary>
        /// Gets the index of the color in the RCD Color Table that best represents the supplied argb color.
        ///     The best match of all available colors is returned.
        ///</summary>
        ///<param name="color">ARGB color to find a match for in the RCD Color Table.</param>
        ///<returns>
        /// Index of the color in the RCD Color Table that best represents the supplied argb color. The best
        ///     match of all available colors is returned.
        ///</returns>
        public static byte GetClosestColorIndex(Color color)
        {
            // Alpha is dropped, so a fully transparent color matches exactly as its opaque version
            // would.
            return GetClosestColorIndex(color.R, color.G, color.B);
        }

        ///<summary>
        /// Gets the index of the color in the RCD Color Table that best represents the supplied argb color.
        ///     The best match of all colors valid for use as a background map reference color is returned.
        ///</summary>
        ///<param name="color">ARGB color to find a match for in the RCD Color Table.</param>
        ///<returns>
        /// Index of the color in the RCD Color Table that best represents the supplied argb color. The best
        ///     match of all colors valid for use as a background map reference color is returned.
        ///</returns>
        public static byte GetClosestBackgroundMapColorIndex(Color color)
        {
            // Alpha is dropped, as in GetClosestColorIndex(Color).
            return GetClosestBackgroundMapColorIndex(color.R, color.G, color.B);
        }

        ///<summary>
        /// Gets the index of the color in the RCD Color Table that best represents the supplied rgb color.
        ///     The best match of all available colors is returned.
        ///</summary>
        ///<param name="red">Red value for the color.</param>
        ///<param name="green">Green value for the color.</param>
        ///<param name="blue">Blue value for the color.</param>
        ///<returns>
        /// Index of the color in the RCD Color Table that best represents RGB color supplied. The best
        ///     match of all available colors is returned.
        ///</returns>
        public static byte GetClosestColorIndex(byte red, byte green, byte blue)
        {
            // Accepts every entry, so the result is the nearest match across all 256 colors.
            return GetClosestColorIndex(red, green, blue, color => true);
        }

        ///<summary>
        /// Gets the index of the color in the RCD Color Table that best represents the supplied rgb color.
        ///     The best match of all colors valid for use as a background map reference color is returned.
        ///</summary>
        ///<param name="red">Red value for the color.</param>
        ///<param name="green">Green value for the color.</param>
        ///<param name="blue">Blue value for the color.</param>
        ///<returns>
        /// Index of the color in the RCD Color Table that best represents RGB color supplied. The best
        ///     match of all colors valid for use as a background map reference color is returned.
        ///</returns>
        public static byte GetClosestBackgroundMapColorIndex(byte red, byte green, byte blue)
        {
            // Only entries flagged IsValidBackgroundMapColor are candidates. If none were flagged,
            // the private overload would return its fallback of 255.
            return GetClosestColorIndex(red, green, blue, color => color.IsValidBackgroundMapColor);
        }

        ///<summary>Gets the Rcd Color information for the color in the RCD Color Table that best represents the supplied argb color.
        /// The best match of all available colors is returned.</summary>
        ///<param name="color">ARGB color to find a match for in the RCD Color Table.</param>
        ///<returns>RcdColor instance representing the RCD color that best represents the supplied argb color.</returns>
        public static RcdColor GetClosestColor(Color color)
        {
            // Alpha is dropped; only the RGB channels take part in the match.
            return GetClosestColor(color.R, color.G, color.B);
        }

        ///<summary>
        /// Gets the Rcd Color information for the color in the RCD Color Table that best represents the supplied argb
        ///     color. The best match of all colors valid for use as a background map reference color is returned.
        ///</summary>
        ///<param name="color">ARGB color to find a match for in the RCD Color Table.</param>
        ///<returns>
        /// RcdColor instance representing the RCD color that best represents the supplied argb color.
        /// The best match of all colors valid for use as a background map reference color is returned.
        ///</returns>
        public static RcdColor GetClosestBackgroundMapColor(Color color)
        {
            return GetClosestBackgroundMapColor(color.R, color.G, color.B);
        }

        ///<summary>Gets the Rcd Color information for the color in the RCD Color Table that best represents the supplied rgb color.
        /// The best match of all available colors is returned.</summary>
        ///<param name="red">Red value for the color.</param>
        ///<param name="green">Green value for the color.</param>
        ///<param name="blue">Blue value for the color.</param>
        ///<returns>RcdColor instance representing the RCD color that best represents RGB color supplied.</returns>
        public static RcdColor GetClosestColor(byte red, byte green, byte blue)
        {
            // Colors builds a full copy of the table for this single lookup. The result is the
            // entry stored at the nearest index.
            return Colors[GetClosestColorIndex(red, green, blue)];
        }

        ///<summary>
        /// Gets the Rcd Color information for the color in the RCD Color Table that best represents the supplied rgb
        ///     color. The best match of all colors valid for use as a background map reference color is returned.
        ///</summary>
        ///<param name="red">Red value for the color.</param>
        ///<param name="green">Green value for the color.</param>
        ///<param name="blue">Blue value for the color.</param>
        ///<returns>
        /// RcdColor instance representing the RCD color that best represents RGB color supplied.
        /// The best match of all colors valid for use as a background map reference color is returned.
        ///</returns>
        public static RcdColor GetClosestBackgroundMapColor(byte red, byte green, byte blue)
        {
            // Same full-table copy as GetClosestColor; the index comes from the background-valid
            // search.
            return Colors[GetClosestBackgroundMapColorIndex(red, green, blue)];
        }

        ///<summary>Determines whether or not a color exactly matches the background color for background maps.</summary>
        ///<param name="red">Red value for the color.</param>
        ///<param name="green">Green value for the color.</param>
        ///<param name="blue">Blue value for the color.</param>
        ///<returns>True if the color sent is the background color for Background Maps.</returns>
        public static bool IsBackgroundMapColor(byte red, byte green, byte blue)
        {
            // Exact comparison against entry 8, which is (153,153,153), with no tolerance:
            // (153,153,154) gives false. Entry 145 holds the same RGB, so a color taken from 145
            // also gives true. Changing entry 8's RGB changes this result.
            var backgroundMapColor = ColorMap[BackgroundMapColorIndex].Color;

            // Alpha is not compared.
            return backgroundMapColor.R == red && backgroundMapColor.G == green && backgroundMapColor.B == blue;
        }

        ///<summary>Determines whether or not a color exactly matches the background color for background maps.</summary>
        ///<param name="color">The color to test. The alpha channel is unused.</param>
        ///<returns>True if the color sent is the background color for Background Maps.</returns>
        public static bool IsBackgroundMapColor(Color color)
        {
            // Alpha is ignored, so any alpha with RGB (153,153,153) gives true.
            return IsBackgroundMapColor(color.R, color.G, color.B);
        }

        /// <summary>
        /// Linear scan of the table using squared Euclidean distance in RGB. No square root is
        /// taken, since it would not change which distance is smallest. For example, (100,100,100)
        /// picks entry 102, which is (102,102,102), at 4+4+4=12. That beats 243, which is
        /// (119,119,119), at 3*19^2=1083.
        /// </summary>
        private static byte GetClosestColorIndex(byte red, byte green, byte blue, RcdColorValidator validator)
        {
            // The largest possible distance is 3*255^2=195075. The first entry the validator
            // accepts therefore always replaces this starting value.
            int closestDistance = int.MaxValue;
            // Returned unchanged when the validator rejects every entry. Because 255 is a real
            // index, callers get entry 255 rather than an error.
            byte closestColorIndex = 255;
            int distance;

            foreach (var kvp in ColorMap)
            {
                if (validator(kvp.Value))
                {
                    // Each channel difference lies between -255 and 255, so the sum stays far
                    // below int.MaxValue.
                    distance = Square(kvp.Value.Color.R - red) + Square(kvp.Value.Color.G - green)
                               + Square(kvp.Value.Color.B - blue);
                    // The comparison is strict, so on a tie the entry enumerated first is kept.
                    // For example, (0,0,1) is at distance 1 from both 0 and 16, which are each
                    // (0,0,0), and 0 wins.
                    if (distance < closestDistance)
                    {
                        closestColorIndex = kvp.Key;
                        closestDistance = distance;

                        // Zero is the smallest possible distance, so nothing later can win. An
                        // accepted entry with a later duplicate of the same RGB, such as 16 behind
                        // 0, is never returned for that exact color.
                        if (distance == 0)
                        {
                            break; // From foreach to avoid unncessary checking
                        }
                    }
                }
            }

            return closestColorIndex;
        }

        /// <summary>
        /// The argument lies between -255 and 255, so the result is at most 65025.
        /// </summary>
        private static int Square(int distance)
        {
            return distance * distance;
        }

        // ReSharper disable LocalVariableHidesMember
        private static Dictionary<byte, RcdColor> GetRcdColorTable()
        {
            // There is one entry for each byte value from 0 through 255. GetColor, VarietyColors
            // and IsBackgroundMapColor rely on every key being present. The key is repeated as the
            // first constructor argument on each line, and the two must stay equal. Several RGB
            // values appear at two indices (0/16, 1/231, 2/34, 3/37, 4/124, 5/127, 6/142, 8/145,
            // 9/21, 10/46, 11/51, 12/196, 13/201, 14/226, 15/19). Nearest-match searches and
            // BackgroundMapColors favour whichever duplicate is enumerated first, so inserting or
            // reordering entries changes which index they return.
            return new Dictionary<byte, RcdColor>
                       {
                     { 0, new RcdColor(0, Color.FromArgb(0, 0, 0), false, "(Black) Used on elevation maps.") },
                     { 1, new RcdColor(1, Color.FromArgb(255, 255, 255), false, "(White) Used on elevation maps.") },
                     { 2, new RcdColor(2, Color.FromArgb(0, 153, 0), false, "(Green) Used for as-applied rates.") },
                     { 3, new RcdColor(3, Color.FromArgb(0, 153, 153), true, "(Teal)") },
                     { 4, new RcdColor(4, Color.FromArgb(153, 0, 0), true, "(Maroon)") },
                     { 5, new RcdColor(5, Color.FromArgb(153, 0, 153), true, "(Purple) Used for as-applied rates.") },
                     { 6, new RcdColor(6, Color.FromArgb(153, 153, 0), true, "(Olive)") },
                     { 7, new RcdColor(7, Color.FromArgb(204, 204, 204), false, "(Silver)") },
                     { 8, new RcdColor(8, Color.FromArgb(153, 153, 153), false, "(Gray) Used for background maps.") },
                     { 9, new RcdColor(9, Color.FromArgb(0, 0, 255), true, "(Blue) Used for guidance tracks.") },
                     { 10, new RcdColor(10, Color.FromArgb(0, 255, 0), false, "(Lime) Used for tractor.") },
                     { 11, new RcdColor(11, Color.FromArgb(0, 255, 255), false, "(Cyan) Used for variety #3.") },
                     { 12, new RcdColor(12, Color.FromArgb(255, 0, 0), false, "(Red) Used for as-applied rates.") },
                     { 13, new RcdColor(13, Color.FromArgb(255, 0, 255), false, "(Magenta) Used for exterior boundary.") },
                     { 14, new RcdColor(14, Color.FromArgb(255, 255, 0), false, "(Yellow) Used for interior boundary.") },
                     { 15, new RcdColor(15, Color.FromArgb(0, 0, 153), false, "(Navy)") },
                     { 16, new RcdColor(16, Color.FromArgb(0, 0, 0), false, "") },
                     { 17, new RcdColor(17, Color.FromArgb(0, 0, 51), true, "") },
                     { 18, new RcdColor(18, Color.FromArgb(0, 0, 102), false, "Used for overlap.") },
                     { 19, new RcdColor(19, Color.FromArgb(0, 0, 153), false, "") },
                     { 20, new RcdColor(20, Color.FromArgb(0, 0, 204), true, "") },
                     { 21, new RcdColor(21, Color.FromArgb(0, 0, 255), true, "") },
                     { 22, new RcdColor(22, Color.FromArgb(0, 51, 0), true, "") },
                     { 23, new RcdColor(23, Color.FromArgb(0, 51, 51), true, "") },
                     { 24, new RcdColor(24, Color.FromArgb(0, 51, 102), false, "") },
                     { 25, new RcdColor(25, Color.FromArgb(0, 51, 153), true, "") },
                     { 26, new RcdColor(26, Color.FromArgb(0, 51, 204), true, "") },
                     { 27, new RcdColor(27, Color.FromArgb(0, 51, 255), true, "") },
                     { 28, new RcdColor(28, Color.FromArgb(0, 102, 0), true, "(Dark Green)") },
                     { 29, new RcdColor(29, Color.FromArgb(0, 102, 51), false, "") },
                     { 30, new RcdColor(30, Color.FromArgb(0, 102, 102), false, "") },
                     { 31, new RcdColor(31, Color.FromArgb(0, 102, 153), false, "") },
                     { 32, new RcdColor(32, Color.FromArgb(0, 102, 204), false, "") },
                     { 33, new RcdColor(33, Color.FromArgb(0, 102, 255), true, "") },
                     { 34, new RcdColor(34, Color.FromArgb(0, 153, 0), false, "") },
                     { 35, new RcdColor(35, Color.FromArgb(0, 153, 51), false, "") },
                     { 36, new RcdColor(36, Color.FromArgb(0, 153, 102), true, "") },
                     { 37, new RcdColor(37, Color.FromArgb(0, 153, 153), true, "") },
                     { 38, new RcdColor(38, Color.FromArgb(0, 153, 204), false, "") },
                     { 39, new RcdColor(39, Color.FromArgb(0, 153, 255), false, "Used for coverage.") },
                     { 40, new RcdColor(40, Color.FromArgb(0, 204, 0), true, "") },
                     { 41, new RcdColor(41, Color.FromArgb(0, 204, 51), true, "") },
                     { 42, new RcdColor(42, Color.FromArgb(0, 204, 102), true, "") },
                     { 43, new RcdColor(43, Color.FromArgb(0, 204, 153), true, "") },
                     { 44, new RcdColor(44, Color.FromArgb(0, 204, 204), false, "") },
                     { 45, new RcdColor(45, Color.FromArgb(0, 204, 255), false, "") },
                     { 46, new RcdColor(46, Color.FromArgb(0, 255, 0), false, "") },
                     { 47, new RcdColor(47, Color.FromArgb(0, 255, 51), false, "") },
                     { 48, new RcdColor(48, Color.FromArgb(0, 255, 102), false, "") },
                     { 49, new RcdColor(49, Color.FromArgb(0, 255, 153), true, "") },
                     { 50, new RcdColor(50, Color.FromArgb(0, 255, 204), true, "") },
                     { 51, new RcdColor(51, Color.FromArgb(0, 255, 255), false, "") },
                     { 52, new RcdColor(52, Color.FromArgb(51, 0, 0), true, "(Brown)") },
                     { 53, new RcdColor(53, Color.FromArgb(51, 0, 51), true, "") },
                     { 54, new RcdColor(54, Color.FromArgb(51, 0, 102), true, "") },
                     { 55, new RcdColor(55, Color.FromArgb(51, 0, 153), false, "") },
                     { 56, new RcdColor(56, Color.FromArgb(51, 0, 204), true, "") },
                     { 57, new RcdColor(57, Color.FromArgb(51, 0, 255), true, "") },
                     { 58, new RcdColor(58, Color.FromArgb(51, 51, 0), true, "") },
                     { 59, new RcdColor(59, Color.FromArgb(51, 51, 51), true, "") },
                     { 60, new RcdColor(60, Color.FromArgb(51, 51, 102), false, "") },
                     { 61, new RcdColor(61, Color.FromArgb(51, 51, 153), false, "") },
                     { 62, new RcdColor(62, Color.FromArgb(51, 51, 204), false, "") },
                     { 63, new RcdColor(63, Color.FromArgb(51, 51, 255), false, "") },
                     { 64, new RcdColor(64, Color.FromArgb(51, 102, 0), false, "") },
                     { 65, new RcdColor(65, Color.FromArgb(51, 102, 51), true, "") },
                     { 66, new RcdColor(66, Color.FromArgb(51, 102, 102), true, "") },
                     { 67, new RcdColor(67, Color.FromArgb(51, 102, 153), true, "") },
                     { 68, new RcdColor(68, Color.FromArgb(51, 102, 204), true, "") },
                     { 69, new RcdColor(69, Color.FromArgb(51, 102, 255), true, "") },
                     { 70, new RcdColor(70, Color.FromArgb(51, 153, 0), false, "") },
                     { 71, new RcdColor(71, Color.FromArgb(51, 153, 51), false, "Used for vehicle line.") },
                     { 72, new RcdColor(72, Color.FromArgb(51, 153, 102), true, "") },
                     { 73, new RcdColor(73, Color.FromArgb(51, 153, 153), true, "") },
                     { 74, new RcdColor(74, Color.FromArgb(51, 153, 204), false, "") },
                     { 75, new RcdColor(75, Color.FromArgb(51, 153, 255), false, "") },
                     { 76, new RcdColor(76, Color.FromArgb(51, 204, 0), false, "") },
                     { 77, new RcdColor(77, Color.FromArgb(51, 204, 51), false, "") },
                     { 78, new RcdColor(78, Color.FromArgb(51, 204, 102), false, "") },
                     { 79, new RcdColor(79, Color.FromArgb(51, 204, 153), false, "") },
                     { 80, new RcdColor(80, Color.FromArgb(51, 204, 204), false, "") },
                     { 81, new RcdColor(81, Color.FromArgb(51, 204, 255), true, "") },
                     { 82, new RcdColor(82, Color.FromArgb(51, 255, 0), false, "") },
                     { 83, new RcdColor(83, Color.FromArgb(51, 255, 51), false, "") },
                     { 84, new RcdColor(84, Color.FromArgb(51, 255, 102), true, "") },
                     { 85, new RcdColor(85, Color.FromArgb(51, 255, 153), true, "") },
                     { 86, new RcdColor(86, Color.FromArgb(51, 255, 204), true, "") },
                     { 87, new RcdColor(87, Color.FromArgb(51, 255, 255), true, "") },
                     { 88, new RcdColor(88, Color.FromArgb(102, 0, 0), true, "") },
                     { 89, new RcdColor(89, Color.FromArgb(102, 0, 51), true, "") },
                     { 90, new RcdColor(90, Color.FromArgb(102, 0, 102), true, "") },
                     { 91, new RcdColor(91, Color.FromArgb(102, 0, 153), true, "") },
                     { 92, new RcdColor(92, Color.FromArgb(102, 0, 204), false, "") },
                     { 93, new RcdColor(93, Color.FromArgb(102, 0, 255), false, "") },
                     { 94, new RcdColor(94, Color.FromArgb(102, 51, 0), false, "") },
                     { 95, new RcdColor(95, Color.FromArgb(102, 51, 51), false, "") },
                     { 96, new RcdColor(96, Color.FromArgb(102, 51, 102), false, "") },
                     { 97, new RcdColor(97, Color.FromArgb(102, 51, 153), true, "") },
                     { 98, new RcdColor(98, Color.FromArgb(102, 51, 204), true, "") },
                     { 99, new RcdColor(99, Color.FromArgb(102, 51, 255), true, "") },
                     { 100, new RcdColor(100, Color.FromArgb(102, 102, 0), true, "") },
                     { 101, new RcdColor(101, Color.FromArgb(102, 102, 51), true, "") },
                     { 102, new RcdColor(102, Color.FromArgb(102, 102, 102), true, "") },
                     { 103, new RcdColor(103, Color.FromArgb(102, 102, 153), true, "") },
                     { 104, new RcdColor(104, Color.FromArgb(102, 102, 204), true, "") },
                     { 105, new RcdColor(105, Color.FromArgb(102, 102, 255), true, "") },
                     { 106, new RcdColor(106, Color.FromArgb(102, 153, 0), true, "") },
                     { 107, new RcdColor(107, Color.FromArgb(102, 153, 51), true, "") },
                     { 108, new RcdColor(108, Color.FromArgb(102, 153, 102), false, "") },
                     { 109, new RcdColor(109, Color.FromArgb(102, 153, 153), false, "") },
                     { 110, new RcdColor(110, Color.FromArgb(102, 153, 204), false, "") },
                     { 111, new RcdColor(111, Color.FromArgb(102, 153, 255), false, "") },
                     { 112, new RcdColor(112, Color.FromArgb(102, 204, 0), false, "") },
                     { 113, new RcdColor(113, Color.FromArgb(102, 204, 51), true, "") },
                     { 114, new RcdColor(114, Color.FromArgb(102, 204, 102), true, "") },
                     { 115, new RcdColor(115, Color.FromArgb(102, 204, 153), true, "") },
                     { 116, new RcdColor(116, Color.FromArgb(102, 204, 204), true, "") },
                     { 117, new RcdColor(117, Color.FromArgb(102, 204, 255), true, "") },
                     { 118, new RcdColor(118, Color.FromArgb(102, 255, 0), false, "Used for vehicle fill.") },
                     { 119, new RcdColor(119, Color.FromArgb(102, 255, 51), true, "") },
                     { 120, new RcdColor(120, Color.FromArgb(102, 255, 102), true, "") },
                     { 121, new RcdColor(121, Color.FromArgb(102, 255, 153), true, "") },
                     { 122, new RcdColor(122, Color.FromArgb(102, 255, 204), true, "") },
                     { 123, new RcdColor(123, Color.FromArgb(102, 255, 255), true, "") },
                     { 124, new RcdColor(124, Color.FromArgb(153, 0, 0), true, "") },
                     { 125, new RcdColor(125, Color.FromArgb(153, 0, 51), false, "") },
                     { 126, new RcdColor(126, Color.FromArgb(153, 0, 102), false, "") },
                     { 127, new RcdColor(127, Color.FromArgb(153, 0, 153), true, "") },
                     { 128, new RcdColor(128, Color.FromArgb(153, 0, 204), false, "") },
                     { 129, new RcdColor(129, Color.FromArgb(153, 0, 255), true, "") },
                     { 130, new RcdColor(130, Color.FromArgb(153, 51, 0), true, "Used for variety #2.") },
                     { 131, new RcdColor(131, Color.FromArgb(153, 51, 51), true, "") },
                     { 132, new RcdColor(132, Color.FromArgb(153, 51, 102), true, "") },
                     { 133, new RcdColor(133, Color.FromArgb(153, 51, 153), true, "") },
                     { 134, new RcdColor(134, Color.FromArgb(153, 51, 204), true, "") },
                     { 135, new RcdColor(135, Color.FromArgb(153, 51, 255), true, "Used for variety #5.") },
                     { 136, new RcdColor(136, Color.FromArgb(153, 102, 0), false, "Used for overlap.") },
                     { 137, new RcdColor(137, Color.FromArgb(153, 102, 51), false, "Used for variety #6.") },
                     { 138, new RcdColor(138, Color.FromArgb(153, 102, 102), true, "") },
                     { 139, new RcdColor(139, Color.FromArgb(153, 102, 153), true, "") },
                     { 140, new RcdColor(140, Color.FromArgb(153, 102, 204), false, "") },
                     { 141, new RcdColor(141, Color.FromArgb(153, 102, 255), false, "") },
                     { 142, new RcdColor(142, Color.FromArgb(153, 153, 0), true, "") },
                     { 143, new RcdColor(143, Color.FromArgb(153, 153, 51), false, "") },
                     { 144, new RcdColor(144, Color.FromArgb(153, 153, 102), false, "") },
                     { 145, new RcdColor(145, Color.FromArgb(153, 153, 153), false, "(Light Gray)") },
                     { 146, new RcdColor(146, Color.FromArgb(153, 153, 204), true, "") },
                     { 147, new RcdColor(147, Color.FromArgb(153, 153, 255), true, "") },
                     { 148, new RcdColor(148, Color.FromArgb(153, 204, 0), true, "") },
                     { 149, new RcdColor(149, Color.FromArgb(153, 204, 51), true, "") },
                     { 150, new RcdColor(150, Color.FromArgb(153, 204, 102), true, "") },
                     { 151, new RcdColor(151, Color.FromArgb(153, 204, 153), true, "") },
                     { 152, new RcdColor(152, Color.FromArgb(153, 204, 204), true, "") },
                     { 153, new RcdColor(153, Color.FromArgb(153, 204, 255), true, "") },
                     { 154, new RcdColor(154, Color.FromArgb(153, 255, 0), true, "") },
                     { 155, new RcdColor(155, Color.FromArgb(153, 255, 51), true, "") },
                     { 156, new RcdColor(156, Color.FromArgb(153, 255, 102), false, "") },
                     { 157, new RcdColor(157, Color.FromArgb(153, 255, 153), false, "") },
                     { 158, new RcdColor(158, Color.FromArgb(153, 255, 204), false, "") },
                     { 159, new RcdColor(159, Color.FromArgb(153, 255, 255), false, "") },
                     { 160, new RcdColor(160, Color.FromArgb(204, 0, 0), false, "") },
                     { 161, new RcdColor(161, Color.FromArgb(204, 0, 51), true, "") },
                     { 162, new RcdColor(162, Color.FromArgb(204, 0, 102), true, "") },
                     { 163, new RcdColor(163, Color.FromArgb(204, 0, 153), true, "") },
                     { 164, new RcdColor(164, Color.FromArgb(204, 0, 204), true, "") },
                     { 165, new RcdColor(165, Color.FromArgb(204, 0, 255), true, "") },
                     { 166, new RcdColor(166, Color.FromArgb(204, 51, 0), true, "") },
                     { 167, new RcdColor(167, Color.FromArgb(204, 51, 51), true, "") },
                     { 168, new RcdColor(168, Color.FromArgb(204, 51, 102), true, "") },
                     { 169, new RcdColor(169, Color.FromArgb(204, 51, 153), true, "") },
                     { 170, new RcdColor(170, Color.FromArgb(204, 51, 204), true, "") },
                     { 171, new RcdColor(171, Color.FromArgb(204, 51, 255), true, "") },
                     { 172, new RcdColor(172, Color.FromArgb(204, 102, 0), true, "") },
                     { 173, new RcdColor(173, Color.FromArgb(204, 102, 51), false, "") },
                     { 174, new RcdColor(174, Color.FromArgb(204, 102, 102), false, "") },
                     { 175, new RcdColor(175, Color.FromArgb(204, 102, 153), false, "") },
                     { 176, new RcdColor(176, Color.FromArgb(204, 102, 204), false, "") },
                     { 177, new RcdColor(177, Color.FromArgb(204, 102, 255), true, "") },
                     { 178, new RcdColor(178, Color.FromArgb(204, 153, 0), true, "") },
                     { 179, new RcdColor(179, Color.FromArgb(204, 153, 51), true, "") },
                     { 180, new RcdColor(180, Color.FromArgb(204, 153, 102), true, "") },
                     { 181, new RcdColor(181, Color.FromArgb(204, 153, 153), true, "") },
                     { 182, new RcdColor(182, Color.FromArgb(204, 153, 204), true, "") },
                     { 183, new RcdColor(183, Color.FromArgb(204, 153, 255), true, "") },
                     { 184, new RcdColor(184, Color.FromArgb(204, 204, 0), true, "") },
                     { 185, new RcdColor(185, Color.FromArgb(204, 204, 51), true, "") },
                     { 186, new RcdColor(186, Color.FromArgb(204, 204, 102), true, "") },
                     { 187, new RcdColor(187, Color.FromArgb(204, 204, 153), true, "") },
                     { 188, new RcdColor(188, Color.FromArgb(204, 204, 204), false, "") },
                     { 189, new RcdColor(189, Color.FromArgb(204, 204, 255), false, "") },
                     { 190, new RcdColor(190, Color.FromArgb(204, 255, 0), false, "Used for variety #1.") },
                     { 191, new RcdColor(191, Color.FromArgb(204, 255, 51), false, "") },
                     { 192, new RcdColor(192, Color.FromArgb(204, 255, 102), false, "") },
                     { 193, new RcdColor(193, Color.FromArgb(204, 255, 153), true, "") },
                     { 194, new RcdColor(194, Color.FromArgb(204, 255, 204), true, "") },
                     { 195, new RcdColor(195, Color.FromArgb(204, 255, 255), true, "") },
                     { 196, new RcdColor(196, Color.FromArgb(255, 0, 0), false, "") },
                     { 197, new RcdColor(197, Color.FromArgb(255, 0, 51), false, "") },
                     { 198, new RcdColor(198, Color.FromArgb(255, 0, 102), true, "") },
                     { 199, new RcdColor(199, Color.FromArgb(255, 0, 153), true, "") },
                     { 200, new RcdColor(200, Color.FromArgb(255, 0, 204), false, "") },
                     { 201, new RcdColor(201, Color.FromArgb(255, 0, 255), false, "") },
                     { 202, new RcdColor(202, Color.FromArgb(255, 51, 0), false, "") },
                     { 203, new RcdColor(203, Color.FromArgb(255, 51, 51), false, "") },
                     { 204, new RcdColor(204, Color.FromArgb(255, 51, 102), false, "") },
                     { 205, new RcdColor(205, Color.FromArgb(255, 51, 153), false, "") },
                     { 206, new RcdColor(206, Color.FromArgb(255, 51, 204), false, "") },
                     { 207, new RcdColor(207, Color.FromArgb(255, 51, 255), false, "") },
                     { 208, new RcdColor(208, Color.FromArgb(255, 102, 0), false, "") },
                     { 209, new RcdColor(209, Color.FromArgb(255, 102, 51), true, "") },
                     { 210, new RcdColor(210, Color.FromArgb(255, 102, 102), true, "") },
                     { 211, new RcdColor(211, Color.FromArgb(255, 102, 153), true, "") },
                     { 212, new RcdColor(212, Color.FromArgb(255, 102, 204), true, "") },
                     { 213, new RcdColor(213, Color.FromArgb(255, 102, 255), true, "") },
                     { 214, new RcdColor(214, Color.FromArgb(255, 153, 0), false, "(Orange) Used for as-applied rates.") },
                     { 215, new RcdColor(215, Color.FromArgb(255, 153, 51), false, "") },
                     { 216, new RcdColor(216, Color.FromArgb(255, 153, 102), true, "Used for variety #4.") },
                     { 217, new RcdColor(217, Color.FromArgb(255, 153, 153), true, "") },
                     { 218, new RcdColor(218, Color.FromArgb(255, 153, 204), true, "") },
                     { 219, new RcdColor(219, Color.FromArgb(255, 153, 255), true, "") },
                     { 220, new RcdColor(220, Color.FromArgb(255, 204, 0), false, "") },
                     { 221, new RcdColor(221, Color.FromArgb(255, 204, 51), false, "") },
                     { 222, new RcdColor(222, Color.FromArgb(255, 204, 102), false, "") },
                     { 223, new RcdColor(223, Color.FromArgb(255, 204, 153), false, "") },
                     { 224, new RcdColor(224, Color.FromArgb(255, 204, 204), false, "") },
                     { 225, new RcdColor(225, Color.FromArgb(255, 204, 255), true, "") },
                     { 226, new RcdColor(226, Color.FromArgb(255, 255, 0), false, "") },
                     { 227, new RcdColor(227, Color.FromArgb(255, 255, 51), false, "") },
                     { 228, new RcdColor(228, Color.FromArgb(255, 255, 102), true, "") },
                     { 229, new RcdColor(229, Color.FromArgb(255, 255, 153), true, "") },
                     { 230, new RcdColor(230, Color.FromArgb(255, 255, 204), true, "(Background Color)") },
                     { 231, new RcdColor(231, Color.FromArgb(255, 255, 255), false, "(Default VT + Background Color)") },
                     { 232, new RcdColor(232, Color.FromArgb(255, 255, 182), true, "(Default VT + Background Color)") },
                     { 233, new RcdColor(233, Color.FromArgb(157, 152, 124), true, "(Light Bevel)") },
                     { 234, new RcdColor(234, Color.FromArgb(58, 56, 24), true, "(Dark Bevel)") },
                     { 235, new RcdColor(235, Color.FromArgb(228, 220, 180), true, "(Button Face)") },
                     {
                         236,
                         new RcdColor(
                             236, Color.FromArgb(194, 189, 161), false, "(Latched Button Face/List Box Scroll Slider)")
                     },
                     { 237, new RcdColor(237, Color.FromArgb(52, 110, 26), false, "(RallaRia Green)") },
                     { 238, new RcdColor(238, Color.FromArgb(255, 223, 0), false, "(RallaRia Yellow)") },
                     { 239, new RcdColor(239, Color.FromArgb(17, 17, 17), false, "") },
                     { 240, new RcdColor(240, Color.FromArgb(34, 34, 34), false, "") },
                     { 241, new RcdColor(241, Color.FromArgb(68, 68, 68), true, "") },
                     { 242, new RcdColor(242, Color.FromArgb(85, 85, 85), false, "") },
                     { 243, new RcdColor(243, Color.FromArgb(119, 119, 119), false, "") },
                     { 244, new RcdColor(244, Color.FromArgb(136, 136, 136), false, "") },
                     { 245, new RcdColor(245, Color.FromArgb(170, 170, 170), false, "") },
                     { 246, new RcdColor(246, Color.FromArgb(187, 187, 187), false, "") },
                     { 247, new RcdColor(247, Color.FromArgb(221, 221, 221), false, "") },
                     { 248, new RcdColor(248, Color.FromArgb(238, 238, 238), false, "") },
                     { 249, new RcdColor(249, Color.FromArgb(0, 0, 25), false, "") },
                     { 250, new RcdColor(250, Color.FromArgb(0, 0, 76), false, "") },
                     { 251, new RcdColor(251, Color.FromArgb(0, 0, 127), false, "") },
                     { 252, new RcdColor(252, Color.FromArgb(0, 0, 178), false, "") },
                     { 253, new RcdColor(253, Color.FromArgb(0, 0, 229), false, "") },
                     { 254, new RcdColor(254, Color.FromArgb(66, 254, 254), false, "") },
                     {
                         255,
                         new RcdColor(
                             255, Color.FromArgb(66, 243, 243), false,
                             "(Indicates Transparency) Used for row not planting variety.")
                     }
                   };
        }

        // ReSharper restore LocalVariableHidesMember

        private delegate bool RcdColorValidator(RcdColor color);
    }
}

/*
 * Maps an RGB triple to the index of the nearest entry in a fixed 256-entry color palette. A
 * static constructor fills an RCDColorPalette once by appending colors in order, and each RCDColor
 * takes its slot number as its Index, so the order of the Add calls defines the numbering.
 * GetRCDColor scans every slot, measures the squared RGB distance to the requested color and
 * returns the Index of the closest entry. The palette is shared static state exposed through
 * Colors, and nothing in this class modifies it after construction.
 */
using System;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    public static class RCDColorTable
    {
        /// <summary>
        /// Number of slots GetRCDColor scans. It is taken from ColorCount, which is the array
        /// length (256), not the number of Add calls, so every slot must be filled or the scan
        /// reaches a null entry.
        /// </summary>
        private static int s_countOfColors;
        private static RCDColorPalette s_colors;

        static RCDColorTable()
        {
            // The palette must be built before the count is read. Both steps run once, the first
            // time the class is used.
            s_colors = BuildColorsCollection();
            s_countOfColors = s_colors.ColorCount;
        }
        /// <summary>
        /// Exposes the shared palette object itself. Its RCDColor fields are public, so changes
        /// made through it affect later GetRCDColor results.
        /// </summary>
        public static RCDColorPalette Colors
        {
            get { return s_colors; }
        }

        /// <summary>
        /// Returns the Index of the palette entry nearest to the given color by squared Euclidean
        /// distance over the red, green and blue channels. No square root is needed because only
        /// the order of the distances matters. Inputs are not range-checked.
        /// </summary>
        public static int GetRCDColor(int red, int green, int blue)
        {
            // Starts above any reachable distance so the first slot always becomes the current
            // best. With channels in 0–255 the largest possible distance is 3 × 255² = 195075.
            int testDistance = int.MaxValue;
            // Returned only if no slot is scanned. With the current palette the first comparison
            // always replaces it.
            int result = 255;

            for (int i = 0; i < s_countOfColors; i++)
            {
                RCDColor colorToTest = s_colors[i];

                int prodOfRedSum = colorToTest.Red - red;
                int prodOfGreenSum = colorToTest.Green - green;
                int prodOfBlueSum = colorToTest.Blue - blue;

                // For example, (250, 10, 10) against slot 12, which holds (255, 0, 0), gives 5² +
                // 10² + 10² = 25 + 100 + 100 = 225.
                int distance = prodOfRedSum * prodOfRedSum + prodOfGreenSum * prodOfGreenSum + prodOfBlueSum * prodOfBlueSum;
                // Strict less-than keeps the earlier slot on ties, so duplicate colors resolve to
                // the lowest index. For example, (250, 10, 10) also scores 225 against slot 196,
                // which holds (255, 0, 0) again, but slot 12 is returned.
                if (distance < testDistance)
                {
                    result = colorToTest.Index;
                    testDistance = distance;
                    // An exact match cannot be beaten, so the scan stops. Black is stored at slots
                    // 0, 16 and 249–253, and a request for black always returns 0.
                    if (distance == 0)
                    {
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Appends exactly 256 colors, matching the capacity passed to the palette. One more Add
        /// would overrun the array, and one fewer would leave a null slot that GetRCDColor would
        /// dereference. Reordering the calls changes the index returned for a given color.
        /// </summary>
        private static RCDColorPalette BuildColorsCollection()
        {
            RCDColorPalette rcdColors = new RCDColorPalette(256);
            
            // Slots 0–15.
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(255, 255, 255);
            rcdColors.Add(0, 153, 0);
            rcdColors.Add(0, 153, 153);
            rcdColors.Add(153, 0, 0);
            rcdColors.Add(153, 0, 153);
            rcdColors.Add(153, 153, 0);
            rcdColors.Add(204, 204, 204);
            rcdColors.Add(153, 153, 153);
            rcdColors.Add(0, 0, 255);
            rcdColors.Add(0, 255, 0);
            rcdColors.Add(0, 255, 255);
            rcdColors.Add(255, 0, 0);
            rcdColors.Add(255, 0, 255);
            rcdColors.Add(255, 255, 0);
            rcdColors.Add(0, 0, 153);
            // Slots 16–231 step through every combination of 0, 51, 102, 153, 204 and 255, with
            // red changing slowest and blue fastest. So slot = 16 + 36·r + 6·g + b, where r, g and
            // b are the step numbers 0–5. For example, (51, 102, 153) is 16 + 36 + 12 + 3 = 67.
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(0, 0, 51);
            rcdColors.Add(0, 0, 102);
            rcdColors.Add(0, 0, 153);
            rcdColors.Add(0, 0, 204);
            rcdColors.Add(0, 0, 255);
            rcdColors.Add(0, 51, 0);
            rcdColors.Add(0, 51, 51);
            rcdColors.Add(0, 51, 102);
            rcdColors.Add(0, 51, 153);
            rcdColors.Add(0, 51, 204);
            rcdColors.Add(0, 51, 255);
            rcdColors.Add(0, 102, 0);
            rcdColors.Add(0, 102, 51);
            rcdColors.Add(0, 102, 102);
            rcdColors.Add(0, 102, 153);
            rcdColors.Add(0, 102, 204);
            rcdColors.Add(0, 102, 255);
            rcdColors.Add(0, 153, 0);
            rcdColors.Add(0, 153, 51);
            rcdColors.Add(0, 153, 102);
            rcdColors.Add(0, 153, 153);
            rcdColors.Add(0, 153, 204);
            rcdColors.Add(0, 153, 255);
            rcdColors.Add(0, 204, 0);
            rcdColors.Add(0, 204, 51);
            rcdColors.Add(0, 204, 102);
            rcdColors.Add(0, 204, 153);
            rcdColors.Add(0, 204, 204);
            rcdColors.Add(0, 204, 255);
            rcdColors.Add(0, 255, 0);
            rcdColors.Add(0, 255, 51);
            rcdColors.Add(0, 255, 102);
            rcdColors.Add(0, 255, 153);
            rcdColors.Add(0, 255, 204);
            rcdColors.Add(0, 255, 255);
            rcdColors.Add(51, 0, 0);
            rcdColors.Add(51, 0, 51);
            rcdColors.Add(51, 0, 102);
            rcdColors.Add(51, 0, 153);
            rcdColors.Add(51, 0, 204);
            rcdColors.Add(51, 0, 255);
            rcdColors.Add(51, 51, 0);
            rcdColors.Add(51, 51, 51);
            rcdColors.Add(51, 51, 102);
            rcdColors.Add(51, 51, 153);
            rcdColors.Add(51, 51, 204);
            rcdColors.Add(51, 51, 255);
            rcdColors.Add(51, 102, 0);
            rcdColors.Add(51, 102, 51);
            rcdColors.Add(51, 102, 102);
            rcdColors.Add(51, 102, 153);
            rcdColors.Add(51, 102, 204);
            rcdColors.Add(51, 102, 255);
            rcdColors.Add(51, 153, 0);
            rcdColors.Add(51, 153, 51);
            rcdColors.Add(51, 153, 102);
            rcdColors.Add(51, 153, 153);
            rcdColors.Add(51, 153, 204);
            rcdColors.Add(51, 153, 255);
            rcdColors.Add(51, 204, 0);
            rcdColors.Add(51, 204, 51);
            rcdColors.Add(51, 204, 102);
            rcdColors.Add(51, 204, 153);
            rcdColors.Add(51, 204, 204);
            rcdColors.Add(51, 204, 255);
            rcdColors.Add(51, 255, 0);
            rcdColors.Add(51, 255, 51);
            rcdColors.Add(51, 255, 102);
            rcdColors.Add(51, 255, 153);
            rcdColors.Add(51, 255, 204);
            rcdColors.Add(51, 255, 255);
            rcdColors.Add(102, 0, 0);
            rcdColors.Add(102, 0, 51);
            rcdColors.Add(102, 0, 102);
            rcdColors.Add(102, 0, 153);
            rcdColors.Add(102, 0, 204);
            rcdColors.Add(102, 0, 255);
            rcdColors.Add(102, 51, 0);
            rcdColors.Add(102, 51, 51);
            rcdColors.Add(102, 51, 102);
            rcdColors.Add(102, 51, 153);
            rcdColors.Add(102, 51, 204);
            rcdColors.Add(102, 51, 255);
            rcdColors.Add(102, 102, 0);
            rcdColors.Add(102, 102, 51);
            rcdColors.Add(102, 102, 102);
            rcdColors.Add(102, 102, 153);
            rcdColors.Add(102, 102, 204);
            rcdColors.Add(102, 102, 255);
            rcdColors.Add(102, 153, 0);
            rcdColors.Add(102, 153, 51);
            rcdColors.Add(102, 153, 102);
            rcdColors.Add(102, 153, 153);
            rcdColors.Add(102, 153, 204);
            rcdColors.Add(102, 153, 255);
            rcdColors.Add(102, 204, 0);
            rcdColors.Add(102, 204, 51);
            rcdColors.Add(102, 204, 102);
            rcdColors.Add(102, 204, 153);
            rcdColors.Add(102, 204, 204);
            rcdColors.Add(102, 204, 255);
            rcdColors.Add(102, 255, 0);
            rcdColors.Add(102, 255, 51);
            rcdColors.Add(102, 255, 102);
            rcdColors.Add(102, 255, 153);
            rcdColors.Add(102, 255, 204);
            rcdColors.Add(102, 255, 255);
            rcdColors.Add(153, 0, 0);
            rcdColors.Add(153, 0, 51);
            rcdColors.Add(153, 0, 102);
            rcdColors.Add(153, 0, 153);
            rcdColors.Add(153, 0, 204);
            rcdColors.Add(153, 0, 255);
            rcdColors.Add(153, 51, 0);
            rcdColors.Add(153, 51, 51);
            rcdColors.Add(153, 51, 102);
            rcdColors.Add(153, 51, 153);
            rcdColors.Add(153, 51, 204);
            rcdColors.Add(153, 51, 255);
            rcdColors.Add(153, 102, 0);
            rcdColors.Add(153, 102, 51);
            rcdColors.Add(153, 102, 102);
            rcdColors.Add(153, 102, 153);
            rcdColors.Add(153, 102, 204);
            rcdColors.Add(153, 102, 255);
            rcdColors.Add(153, 153, 0);
            rcdColors.Add(153, 153, 51);
            rcdColors.Add(153, 153, 102);
            rcdColors.Add(153, 153, 153);
            rcdColors.Add(153, 153, 204);
            rcdColors.Add(153, 153, 255);
            rcdColors.Add(153, 204, 0);
            rcdColors.Add(153, 204, 51);
            rcdColors.Add(153, 204, 102);
            rcdColors.Add(153, 204, 153);
            rcdColors.Add(153, 204, 204);
            rcdColors.Add(153, 204, 255);
            rcdColors.Add(153, 255, 0);
            rcdColors.Add(153, 255, 51);
            rcdColors.Add(153, 255, 102);
            rcdColors.Add(153, 255, 153);
            rcdColors.Add(153, 255, 204);
            rcdColors.Add(153, 255, 255);
            rcdColors.Add(204, 0, 0);
            rcdColors.Add(204, 0, 51);
            rcdColors.Add(204, 0, 102);
            rcdColors.Add(204, 0, 153);
            rcdColors.Add(204, 0, 204);
            rcdColors.Add(204, 0, 255);
            rcdColors.Add(204, 51, 0);
            rcdColors.Add(204, 51, 51);
            rcdColors.Add(204, 51, 102);
            rcdColors.Add(204, 51, 153);
            rcdColors.Add(204, 51, 204);
            rcdColors.Add(204, 51, 255);
            rcdColors.Add(204, 102, 0);
            rcdColors.Add(204, 102, 51);
            rcdColors.Add(204, 102, 102);
            rcdColors.Add(204, 102, 153);
            rcdColors.Add(204, 102, 204);
            rcdColors.Add(204, 102, 255);
            rcdColors.Add(204, 153, 0);
            rcdColors.Add(204, 153, 51);
            rcdColors.Add(204, 153, 102);
            rcdColors.Add(204, 153, 153);
            rcdColors.Add(204, 153, 204);
            rcdColors.Add(204, 153, 255);
            rcdColors.Add(204, 204, 0);
            rcdColors.Add(204, 204, 51);
            rcdColors.Add(204, 204, 102);
            rcdColors.Add(204, 204, 153);
            rcdColors.Add(204, 204, 204);
            rcdColors.Add(204, 204, 255);
            rcdColors.Add(204, 255, 0);
            rcdColors.Add(204, 255, 51);
            rcdColors.Add(204, 255, 102);
            rcdColors.Add(204, 255, 153);
            rcdColors.Add(204, 255, 204);
            rcdColors.Add(204, 255, 255);
            rcdColors.Add(255, 0, 0);
            rcdColors.Add(255, 0, 51);
            rcdColors.Add(255, 0, 102);
            rcdColors.Add(255, 0, 153);
            rcdColors.Add(255, 0, 204);
            rcdColors.Add(255, 0, 255);
            rcdColors.Add(255, 51, 0);
            rcdColors.Add(255, 51, 51);
            rcdColors.Add(255, 51, 102);
            rcdColors.Add(255, 51, 153);
            rcdColors.Add(255, 51, 204);
            rcdColors.Add(255, 51, 255);
            rcdColors.Add(255, 102, 0);
            rcdColors.Add(255, 102, 51);
            rcdColors.Add(255, 102, 102);
            rcdColors.Add(255, 102, 153);
            rcdColors.Add(255, 102, 204);
            rcdColors.Add(255, 102, 255);
            rcdColors.Add(255, 153, 0);
            rcdColors.Add(255, 153, 51);
            rcdColors.Add(255, 153, 102);
            rcdColors.Add(255, 153, 153);
            rcdColors.Add(255, 153, 204);
            rcdColors.Add(255, 153, 255);
            rcdColors.Add(255, 204, 0);
            rcdColors.Add(255, 204, 51);
            rcdColors.Add(255, 204, 102);
            rcdColors.Add(255, 204, 153);
            rcdColors.Add(255, 204, 204);
            rcdColors.Add(255, 204, 255);
            rcdColors.Add(255, 255, 0);
            rcdColors.Add(255, 255, 51);
            rcdColors.Add(255, 255, 102);
            rcdColors.Add(255, 255, 153);
            rcdColors.Add(255, 255, 204);
            rcdColors.Add(255, 255, 255);
            // Slots 232–238.
            rcdColors.Add(255, 255, 182);
            rcdColors.Add(157, 152, 124);
            rcdColors.Add(58, 56, 24);
            rcdColors.Add(228, 220, 180);
            rcdColors.Add(194, 189, 161);
            rcdColors.Add(52, 110, 26);
            rcdColors.Add(255, 223, 0);

            // Slots 239–248 hold grays in steps of 17 that the cube above does not already
            // contain.
            rcdColors.Add(17, 17, 17);
            rcdColors.Add(34, 34, 34);
            rcdColors.Add(68, 68, 68);
            rcdColors.Add(85, 85, 85);
            rcdColors.Add(119, 119, 119);
            rcdColors.Add(136, 136, 136);
            rcdColors.Add(170, 170, 170);
            rcdColors.Add(187, 187, 187);
            rcdColors.Add(221, 221, 221);
            rcdColors.Add(238, 238, 238);
            // Slots 249–253 repeat black. Black already matches slot 0 exactly and the scan stops
            // there, so GetRCDColor never returns these indices.
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(0, 0, 0);
            rcdColors.Add(0, 0, 0);
            // Slots 254 and 255 fill the last two places, bringing the total to the 256 the
            // palette was sized for.
            rcdColors.Add(255, 127, 127);
            rcdColors.Add(66, 254, 254);

            return rcdColors;
        }
    }

    /// <summary>
    /// Represents an RCD color
    /// </summary>
    public class RCDColor
    {
        /// <summary>
        /// Position of this color in its palette, set by Add from the slot it is stored in. This is
        /// the value GetRCDColor returns.
        /// </summary>
        public int Index;
        public int Red;
        public int Green;
        public int Blue;
      
        public RCDColor(int index, int red, int green, int blue)
        {
            this.Index = index;
            this.Red = red;
            this.Green = green;
            this.Blue = blue;
        }
    }

    /// <summary>
    /// Collection of RCD colors
    /// </summary>
    public class RCDColorPalette
    {
        /// <summary>
        /// Slot array sized by the constructor. Slots stay null until Add fills them.
        /// </summary>
        private RCDColor[] _color;
        /// <summary>
        /// Next free slot. Each Add increments it, so entries are numbered in insertion order
        /// starting at 0.
        /// </summary>
        private int _index;

        /// <summary>
        /// Fixes the capacity. The palette cannot grow afterwards.
        /// </summary>
        public RCDColorPalette(int count)
        {
            _color = new RCDColor[count];
        }

        public void Add(int red, int green, int blue)
        {
            RCDColor c = new RCDColor(this._index, red, green, blue);
            // The post-increment stores the color in the current slot and then advances. Adding
            // beyond the capacity throws IndexOutOfRangeException.
            _color[this._index++] = c;
        }

        /// <summary>
        /// Reports the capacity, not how many colors have been added.
        /// </summary>
        public int ColorCount
        {
            get { return _color.Length; }
        }
        /// <summary>
        /// Direct array access. An index outside 0 to capacity − 1 throws, and an unfilled slot
        /// returns null.
        /// </summary>
        public RCDColor this[int i]
        {
            get { return _color[i]; }
        }
    }
}

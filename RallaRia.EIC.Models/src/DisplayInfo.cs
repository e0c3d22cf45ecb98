/*
 * Value-like record of a display, its card model layout and the global version of its RCD files,
 * with one shared instance per known release. GetCurrentDisplayInfo and GetPreviousDisplayInfo map
 * every accepted alias of a display name onto one of those instances. Equality compares all three
 * fields, so separately built instances with equal fields are equal.
 */
using System;

namespace RallaRia.EIC.Models
{
    /// <summary>
    /// Describes the display a card is written for: its name, the layout of its card model and the
    /// global (schema) version of its RCD files. The shared instances below are the ones callers
    /// compare against, by reference or with Equals.
    /// </summary>
    [Serializable]
    public sealed class DisplayInfo
    {
        #region Shared instances

        /// <summary>
        /// Private, so this instance is reachable only through
        /// GetCurrentDisplayInfo(DisplayName.GSD4).
        /// </summary>
        private static readonly DisplayInfo _currentGsd4 =
            new DisplayInfo(DisplayName.GSD4, CardModelType.Gsd, new Version(1, 0));

        public static readonly DisplayInfo Current_GS2_2600 =
            new DisplayInfo(DisplayName.GreenStar_2600, CardModelType.on20CardModel, new Version(4, 0));

        /// <summary>
        /// Differs from Current_GS3_2630 only by global version, 6.0 against 7.0, so Equals tells
        /// the two 2630 releases apart.
        /// </summary>
        public static readonly DisplayInfo Previous_GS3_2630 =
            new DisplayInfo(DisplayName.GreenStar_2630, CardModelType.CommonCardModel, new Version(6, 0));

        public static readonly DisplayInfo Current_GS3_2630 =
            new DisplayInfo(DisplayName.GreenStar_2630, CardModelType.CommonCardModel, new Version(7, 0));

        /// <summary>
        /// Shares the card model and version 7.0 with Current_GS3_2630 and Current_Command_Center,
        /// so only the display name keeps these three from being equal.
        /// </summary>
        public static readonly DisplayInfo Current_GS3_2630_Cooperator =
            new DisplayInfo(DisplayName.GreenStar_2630_Cooperator, CardModelType.CommonCardModel, new Version(7, 0));

        public static readonly DisplayInfo Current_Command_Center =
            new DisplayInfo(DisplayName.Command_Center, CardModelType.CommonCardModel, new Version(7, 0));

        #endregion

        private readonly DisplayName _displayName;
        private readonly CardModelType _cardModelType;
        private readonly Version _globalVersion;

        public DisplayInfo(DisplayName displayName, CardModelType cardModelType, Version globalVersion)
        {
            // Checked here because Equals and GetHashCode call members of _globalVersion without a
            // null test.
            if (globalVersion == null)
                throw new ArgumentNullException("globalVersion");

            _displayName = displayName;
            _cardModelType = cardModelType;
            _globalVersion = globalVersion;
        }

        public DisplayName DisplayName
        {
            get { return _displayName; }
        }

        public CardModelType CardModelType
        {
            get { return _cardModelType; }
        }

        /// <summary>
        /// Major and minor of the global version that the display's RCD files carry.
        /// </summary>
        public Version GlobalVersion
        {
            get { return _globalVersion; }
        }

        /// <summary>
        /// The current release of the named display.
        /// </summary>
        public static DisplayInfo GetCurrentDisplayInfo(DisplayName displayName)
        {
            // The returned instance carries its own DisplayName, which need not be the one passed
            // in. For example, GreenStar_2600_Cooperator yields Current_GS2_2600, whose
            // DisplayName is GreenStar_2600.
            switch (displayName)
            {
                case DisplayName.GSD4:
                    return _currentGsd4;

                case DisplayName.GS2_1800:
                case DisplayName.GS2_2600:
                case DisplayName.GreenStar2:
                case DisplayName.GreenStar_2600:
                case DisplayName.GreenStar_2600_Cooperator:
                    return Current_GS2_2600;

                case DisplayName.GS3_2630:
                case DisplayName.GreenStar_2630:
                case DisplayName.GreenStar3_2630:
                case DisplayName.GreenStar3_2630_V2:
                case DisplayName.GreenStar3_2630_V3:
                case DisplayName.R_5_8F:
                    return Current_GS3_2630;

                case DisplayName.GS3_2630_Cooperator:
                case DisplayName.GreenStar_2630_Cooperator:
                    return Current_GS3_2630_Cooperator;

                case DisplayName.Command_Center:
                case DisplayName.CommandCenter:
                    return Current_Command_Center;
            }

            // Any name not matched above ends here, with the enum name as the exception message.
            throw new NotSupportedException(displayName.ToString());
        }

        /// <summary>
        /// The release before the current one. Only the 2630 display has one.
        /// </summary>
        public static DisplayInfo GetPreviousDisplayInfo(DisplayName displayName)
        {
            // Cooperator names share the previous release of the plain 2630, so
            // GS3_2630_Cooperator also yields Previous_GS3_2630, whose DisplayName is
            // GreenStar_2630.
            switch (displayName)
            {
                case DisplayName.GS3_2630:
                case DisplayName.GS3_2630_Cooperator:
                case DisplayName.GreenStar_2630:
                case DisplayName.GreenStar_2630_Cooperator:
                case DisplayName.GreenStar3_2630:
                case DisplayName.GreenStar3_2630_V2:
                case DisplayName.GreenStar3_2630_V3:
                case DisplayName.R_5_8F:
                    return Previous_GS3_2630;
            }

            // Every other display, GSD4 and the 2600 names included, has no previous release and
            // throws.
            throw new NotSupportedException(displayName.ToString());
        }

        public override bool Equals(object obj)
        {
            DisplayInfo other = obj as DisplayInfo;
            if (other == null)
                return false;

            // Version.Equals compares all four components, so new Version(7, 0) matches the shared
            // instances, but new Version(7, 0, 0) does not, because its build is 0 rather than -1.
            return _displayName == other._displayName &&
                   _cardModelType == other._cardModelType &&
                   _globalVersion.Equals(other._globalVersion);
        }

        public override int GetHashCode()
        {
            // Uses the same three fields that Equals compares, so equal instances hash alike.
            return ((int)_displayName * 397) ^ ((int)_cardModelType * 31) ^ _globalVersion.GetHashCode();
        }

        public override string ToString()
        {
            // Leaves out the card model. For example, Current_GS3_2630 prints as "GreenStar_2630
            // 7.0", so two instances that differ only in card model print the same.
            return string.Format("{0} {1}", _displayName, _globalVersion);
        }
    }
}

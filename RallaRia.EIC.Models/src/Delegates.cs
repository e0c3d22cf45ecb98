/*
 * Declares the callback shapes that card models use to report progress as a percentage, to build a
 * stream for a file found on a card, and to drop a stream. It also declares three enumerations
 * naming displays, bundle releases and card model kinds.
 */
namespace RallaRia.EIC.Models
{
    public static class Delegates
    {
        #region Delegates

        public delegate void TaskStatusUpdater(int percentComplete);

        /// <summary>
        /// Receives the card root, the file's own path and the display info; the card models hand
        /// one creator per file kind to AddFile or AddFiles.
        /// </summary>
        public delegate T StreamCreator<out T>(string cardPath, string filePath, DisplayInfo displayInfo)
            where T : ITargetStream;

        /// <summary>
        /// T is contravariant, so a deletor written for ITargetStream can stand in for a
        /// StreamDeletor&lt;IGSxStream&gt; or StreamDeletor&lt;IRcdStream&gt;.
        /// </summary>
        public delegate void StreamDeletor<in T>(T stream) where T : ITargetStream;

        #endregion
    }

    #region Enumerations

    public enum DisplayName
    {
        GSD4,
        GS2_1800,
        GS2_2600,
        GS3_2630,
        GS3_2630_Cooperator,
        Command_Center,
        GreenStar2,
        GreenStar_2600,
        GreenStar_2600_Cooperator,
        GreenStar_2630,
        GreenStar_2630_Cooperator,
        GreenStar3_2630,
        GreenStar3_2630_V2,
        GreenStar3_2630_V3,
        CommandCenter,
        R_5_8F,
    }

    public enum BundleRelease
    {
        SU09_2,
        SU10_1,
        SU10_2,
        SU11_1,
        SU11_2,
        SU12_1,
        SU12_2,
        SU13_1
    }

    public enum CardModelType
    {
        Gsd,
        Rcd,
        RcdProfile,
        RcdHashedProfile,
        RcdHybridHashedProfile,
        Profile,
        Static,
        Link_Card,
        GenericCardModel,
        CommonCardModel,
        on20CardModel,
        on30CardModel
    }

    #endregion
}

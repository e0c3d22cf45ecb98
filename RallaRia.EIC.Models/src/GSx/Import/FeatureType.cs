namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Enumaration of field shape features
    /// </summary>
    public enum FeatureType
    {
        /// <summary>
        /// Values are grouped by geometry: areas up to 20, lines from 21 to 40, points from 41 to
        /// 60.
        /// </summary>
        Unk = -1, //  "Unkown",

        GrassWaterWay = 1,      //  "Grass water way",
        Water = 2,              //  "Water",
        WetArea = 3,            //  "Wet area",					
        Trees = 4,              //  "Trees",						
        Rocks = 5,              //  "Rocks",						
        Terrace = 6,            //  "Terrace",
        Cliff = 7,              //  "Cliff",

        /// <summary>
        /// 20 closes the area range as the catch-all exclusion.
        /// </summary>
        OtherExclude = 20,      //  "Other exclusion",			

        DrainTile = 21,         //  "Drain Tile",
        PowerLine = 22,         //  "Power line",				
        BuriedPipeLine = 23,    //  "Buried pipe line",			

        /// <summary>
        /// 40 is the catch-all line.
        /// </summary>
        OtherLine = 40,         //  "Other line",

        CenterPivot = 41,       //  "Center pivot",
        Well = 42,              //  "Well",
        TileDrain = 43,         //  "Tile Drain",

        Rock = 44,              //  "Rock"

        /// <summary>
        /// 60 is the catch-all point.
        /// </summary>
        OtherPoint = 60,        //  "Other point",
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Unknown = Unk,
        None = 0,
        NONE = None,
        NoFeature = None
    }
}

namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Legacy (incorrect) crop tags.
    /// </summary>
    public enum LegacyCropTag
    {
        /// <summary>
        /// Values are card tags, not ordinals; members are listed out of numeric order and some
        /// numbers are skipped, so never renumber or sort by position.
        /// </summary>
        Alfalfa = 1,
        Barley = 2,
        EdibleBeans = 3,
        NavyBeans = 4,
        Canola = 5,
        Flax = 7,
        GrassSeeds = 8,
        Lentils = 9,
        Millet = 10,
        Mustard = 11,
        Oats = 12,
        PeasField = 14,
        PeasEuro = 38,
        PopcornYellow = 15,
        PopcornWhite = 16,
        RapeSeed = 17,
        RiceLong = 18,
        RiceMedium = 19,
        Rye = 20,
        Safflower = 21,
        Sorghum = 22,
        SunflowerOil = 24,
        SunflowerStripe = 25,
        WheatDurum = 26,
        WheatHrdRdSpr = 27,
        WheatHrdRdWtr = 28,
        WheatSftRdWtr = 29,
        WheatWhite = 30,
        Chickpeas = 31,
        Lupins = 32,
        BarleyEuroSpr = 33,
        BarleyEuroWtr = 34,
        BarleyEuro6 = 35,
        CornEuro = 36,
        OatsEuro = 37,
        /// <summary>
        /// PeasBlackEyed takes 13 even though it appears here, between entries in the 30s and 40s.
        /// </summary>
        PeasBlackEyed = 13,
        PopcornEuro = 39,
        RapeSeedEInd = 40,
        RyeEuro = 41,
        SunflowerEInd = 42,
        SunflowerEOil = 43,
        TriticaleEuro = 44,
        WheatEuroFeed = 45,
        WheatEuroWtr = 46,
        RapeSeedEOil = 47,
        Asparagus = 49,
        Balm = 50,
        Beets = 51,
        BelgianEndive = 52,
        BroadBeans = 53,
        Broccoli = 54,
        BrusselsSprouts = 55,
        Buckwheat = 56,
        CabbageLettuce = 57,
        CarawaySeed = 58,
        Carrots = 59,
        CastorBeans = 60,
        Cauliflower = 61,
        Celery = 62,
        Chervil = 63,
        Chicory = 64,
        ChineseCabbage = 65,
        Clover = 66,
        CornSilage = 67,
        CornCobMix = 68,
        CornSalad = 69,
        Crambe = 70,
        Cucumber = 71,
        DigitalisLanata = 72,
        Dill = 73,
        ElephantGrass = 74,
        Endive = 75,
        EnglishRyegrass = 76,
        EveningPrimrose = 77,
        FieldMeadowGrass = 78,
        FodderBeet = 79,
        FrenchBeans = 80,
        Gherkin = 81,
        Ginseng = 82,
        GrainMaize = 83,
        GrassForage = 84,
        Grassland = 85,
        GreenCabbage = 86,
        GreenPeas = 87,
        HardFescueGrass = 88,
        HaricotBeans = 89,
        HeadedCabbage = 90,
        Hemp = 91,
        Hops = 92,
        Hypericum = 93,
        IcebergSalad = 94,
        ItalianRyegrass = 95,
        JerusalemArtichoke = 96,
        Kale = 97,
        Leek = 98,
        Lettuce = 99,
        Lucerne = 100,
        Lupines = 101,
        MarrowfatPeas = 102,
        Melon = 103,
        Mushrooms = 104,
        Onions = 105,
        Oregano = 106,
        Parsley = 107,
        Peanuts = 108,
        Picklers = 109,
        PoppySeed = 110,
        PotatoesSweet = 111,
        PotatoesForChips = 112,
        PotatoesForRetail = 113,
        PotatoesForStarch = 114,
        Pumpkins = 115,
        Radicchio = 116,
        Raddice = 117,
        RedBeet = 118,
        RedCabbage = 119,
        RedFescueGrass = 120,
        RedKidneyBeans = 121,
        Rettich = 122,
        Rhubarb = 123,
        Salad = 124,
        SavoyCabbage = 125,
        Scorzonera = 126,
        SeedPotatoes = 127,
        Sesame = 128,
        Shallots = 129,
        SilverOnions = 130,
        SpearGrass = 131,
        Spinach = 132,
        Strawberries = 133,
        StubbleTuber = 134,
        Sugarbeet = 135,
        Sugarcane = 136,
        SugarCorn = 137,
        TankardTurnip = 138,
        Tickbean = 139,
        Tobacco = 140,
        Tomatoes = 141,
        TuberFennel = 142,
        TurnipCabbage = 143,
        TurnipRootedCelery = 144,
        Vetch = 145,
        WhiteBeans = 146,
        WhiteCabbage = 147,
        WoodCarrot = 148,
        SetAside = 149,

        #region Imported From Legacy GreenStar

        /// <summary>
        /// Entries 151 to 176 carry the numbers used on legacy GreenStar cards and must keep them.
        /// </summary>
        Hyacinth = 151,
        Tulip = 152,
        Narcissus = 153,
        Gladiolus = 154,
        Crocus = 155,
        Lily = 156,
        Iris = 157,
        Dahlia = 158,
        Apples = 159,
        Pears = 160,
        Peaches = 161,
        Apricots = 162,
        MelonsTree = 163,
        Oranges = 164,
        Lemons = 165,
        Almonds = 166,
        Vines = 167,
        Olives = 168,
        Jalapeno = 169,
        Cantaloupe = 170,
        Honeydew = 171,
        Squash = 172,
        GreenBeans = 173,
        LimaBeans = 174,
        SweetCorn = 175,
        CanarySeed = 176,

        #endregion

        /// <summary>
        /// Corn, Soybeans and Cotton keep the low values 6, 23 and 48 although they are declared
        /// last.
        /// </summary>
        Corn = 6,
        Soybeans = 23,
        Cotton = 48

        #region Docs

        // This is a representation of what was imported from the old Legacy GreenStar cards
        // This file is not meant to be exhaustive but rather have something that can 
        // reperesent what is ok realistically to flow to the controller.
        // Legacy GreenstarMap.xml
        //
        // "Crop type found in the \Setup\TabCropTypeDef.dat file located on the controller.
        // The value must match the TypeID portion of the TabCropTypeDef.dat file and the version number must match the text file.
        // <VersionMajor>0</VersionMajor>
        // <VersionMinor>0</VersionMinor>
        // <VersionBuild>4</VersionBuild>" comment taken from Greenstar Identifiers.txt
        // <Crop CropTag="XXX" />
        //
        // The productID come from a CropTag, loosened up to int by not specifically matching an LegacyCropTag enum, as the CropTag
        // values have different mappings depending on the locale in which the legacy data was generated. As long as the controller
        // supports the same CropTag as generated on the desktop, then it will all work.
        //
        // The values listed below are from a number of sources.
        // From the "Class Library for UC Schema.pdf"
        // From the "AbstractTable.xrf.pdf" (This excluded the German localized)
        // and from the legacy CropTypeMapping

        #endregion
    }
}

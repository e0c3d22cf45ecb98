/*
 * Translates crop identifiers among three keys: a legacy tag, a numeric ID and a crop name. The
 * first read of Instance creates the single map object and fills three static hashtables with the
 * same LegacyCropMapEntry objects, one table per key. Each Find method is then a single lookup
 * that returns the shared entry or null. Entries cannot change once built, and because the tables
 * are static, every lookup sees whatever AddLegacyCropMapEntry has added.
 */
using System;
using System.Collections;
using System.Globalization;
namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY {
    public class LegacyCropMap {
        #region Private members

        /// <summary>
        /// Stays null until the first Instance read; its null check is what decides whether the Add
        /// calls run, and later reads return the same object.
        /// </summary>
        static LegacyCropMap _instance;

        /// <summary>
        /// Specialized hashtables which don't allow duplicates
        /// </summary>
        static readonly Hashtable _htByLegacyTag = new Hashtable(16);
        /// <summary>
        /// Keyed by boxed int IDs; Hashtable compares keys with Equals, so FindByID(173) finds the
        /// entry added with ID 173 even though each call boxes a new object.
        /// </summary>
        static readonly Hashtable _htByID = new Hashtable(16);
        /// <summary>
        /// Keyed by crop name with the default case-sensitive comparison, so "Oats" is found but
        /// "oats" is not; names containing " (" are stored a second time without that space.
        /// </summary>
        static readonly Hashtable _htByName = new Hashtable(16);

        #endregion Private members

        #region Construction

        /// <summary>
        /// Private, so the only object comes from Instance; since the Find methods are instance
        /// members, outside callers reach them only through Instance, which fills the tables first.
        /// </summary>
        private LegacyCropMap() { }

        /// <summary>
        /// The object is created, then every entry is added. Each Add throws ArgumentException if
        /// its legacy tag, ID or name is already a key, so a new row needs values unused in all
        /// three columns. The order of rows does not affect lookups: the rows for tags 38 and 13
        /// sit out of sequence and are found like any other, and tag 7 yields ID 6, "Flax".
        /// </summary>
        public static LegacyCropMap Instance {
            get {
                if (_instance == null) {
                    _instance = new LegacyCropMap();
                    // Arguments are legacy tag, ID and name; in later runs the ID trails the tag,
                    // e.g. tag 24 maps to ID 22, two lower, matching the two tags 6 and 23 that
                    // are absent from this run.
                    AddLegacyCropMapEntry(  1,   1, "Alfalfa");
                    AddLegacyCropMapEntry(  2,   2, "Barley");
                    AddLegacyCropMapEntry(  3,   3, "Edible Beans");
                    AddLegacyCropMapEntry(  4,   4, "Navy Beans");
                    AddLegacyCropMapEntry(  5,   5, "Canola");
                    // 6 in GreenStar and ours are Corn
                    AddLegacyCropMapEntry(  7,   6, "Flax");
                    AddLegacyCropMapEntry(  8,   7, "Grass Seeds");
                    AddLegacyCropMapEntry(  9,   8, "Lentils");
                    AddLegacyCropMapEntry( 10,   9, "Millet");
                    AddLegacyCropMapEntry( 11,  10, "Mustard");
                    AddLegacyCropMapEntry( 12,  11, "Oats");
                    AddLegacyCropMapEntry( 14,  13, "Peas (Field)");
                    AddLegacyCropMapEntry( 38,  36, "Peas (Euro)");
                    AddLegacyCropMapEntry( 15,  14, "Popcorn (Yellow)");
                    AddLegacyCropMapEntry( 16,  15, "Popcorn (White)");
                    AddLegacyCropMapEntry( 17,  16, "Rape Seed");
                    AddLegacyCropMapEntry( 18,  17, "Rice (Long)");
                    AddLegacyCropMapEntry( 19,  18, "Rice (Medium)");
                    AddLegacyCropMapEntry( 20,  19, "Rye");
                    AddLegacyCropMapEntry( 21,  20, "Safflower");
                    AddLegacyCropMapEntry( 22,  21, "Sorghum");
                    // 23 in GreenStar and ours are Soybeans
                    AddLegacyCropMapEntry( 24,  22, "Sunflower (Oil)");
                    AddLegacyCropMapEntry( 25,  23, "Sunflower (Stripe)");
                    AddLegacyCropMapEntry( 26,  24, "Wheat (Durum)");
                    AddLegacyCropMapEntry( 27,  25, "Wheat (Hrd Rd Spr)");
                    AddLegacyCropMapEntry( 28,  26, "Wheat (Hrd Rd Wtr)");
                    AddLegacyCropMapEntry( 29,  27, "Wheat (Sft Rd Wtr)");
                    AddLegacyCropMapEntry( 30,  28, "Wheat (White)");
                    AddLegacyCropMapEntry( 31,  29, "Chickpeas");
                    AddLegacyCropMapEntry( 32,  30, "Lupins");
                    AddLegacyCropMapEntry( 33,  31, "Barley (Euro Spr)");
                    AddLegacyCropMapEntry( 34,  32, "Barley (Euro Wtr)");
                    AddLegacyCropMapEntry( 35,  33, "Barley (Euro 6)");
                    AddLegacyCropMapEntry( 36,  34, "Corn (Euro)");
                    AddLegacyCropMapEntry( 37,  35, "Oats (Euro)");
                    AddLegacyCropMapEntry( 13,  12, "Peas (Black-Eyed)");
                    AddLegacyCropMapEntry( 39,  37, "Popcorn (Euro)");
                    AddLegacyCropMapEntry( 40,  38, "Rape Seed (E Ind)");
                    AddLegacyCropMapEntry( 41,  39, "Rye (Euro)");
                    AddLegacyCropMapEntry( 42,  40, "Sunflower (E Ind)");
                    AddLegacyCropMapEntry( 43,  41, "Sunflower (E Oil)");
                    AddLegacyCropMapEntry( 44,  42, "Triticale (Euro)");
                    AddLegacyCropMapEntry( 45,  43, "Wheat (Euro Feed)");
                    AddLegacyCropMapEntry( 46,  44, "Wheat (Euro Wtr)");
                    AddLegacyCropMapEntry( 47,  45, "Rape Seed (E Oil)");
                    // 48 in GreenStar and ours are Cotton
                    AddLegacyCropMapEntry( 49,  46, "Asparagus");
                    AddLegacyCropMapEntry( 50,  47, "Balm");
                    AddLegacyCropMapEntry( 51,  48, "Beets");
                    AddLegacyCropMapEntry( 52,  49, "Belgian endive");
                    AddLegacyCropMapEntry( 53,  50, "Broad beans");
                    AddLegacyCropMapEntry( 54,  51, "Broccoli");
                    AddLegacyCropMapEntry( 55,  52, "Brussels Sprouts");
                    AddLegacyCropMapEntry( 56,  53, "Buckwheat");
                    AddLegacyCropMapEntry( 57,  54, "Cabbage-lettuce");
                    AddLegacyCropMapEntry( 58,  55, "Caraway seed");
                    AddLegacyCropMapEntry( 59,  56, "Carrots");
                    AddLegacyCropMapEntry( 60,  57, "Castor beans");
                    AddLegacyCropMapEntry( 61,  58, "Cauliflower");
                    AddLegacyCropMapEntry( 62,  59, "Celery");
                    AddLegacyCropMapEntry( 63,  60, "Chervil");
                    AddLegacyCropMapEntry( 64,  61, "Chicory");
                    AddLegacyCropMapEntry( 65,  62, "Chinese cabbage");
                    AddLegacyCropMapEntry( 66,  63, "Clover");
                    AddLegacyCropMapEntry( 67,  64, "Corn silage");
                    AddLegacyCropMapEntry( 68,  65, "Corn cob mix");
                    AddLegacyCropMapEntry( 69,  66, "Corn salad");
                    AddLegacyCropMapEntry( 70,  67, "Crambe");
                    AddLegacyCropMapEntry( 71,  68, "Cucumber");
                    AddLegacyCropMapEntry( 72,  69, "Digitalis lanata");
                    AddLegacyCropMapEntry( 73,  70, "Dill");
                    AddLegacyCropMapEntry( 74,  71, "Elephant grass");
                    AddLegacyCropMapEntry( 75,  72, "Endive");
                    AddLegacyCropMapEntry( 76,  73, "English ryegrass");
                    AddLegacyCropMapEntry( 77,  74, "Evening primrose");
                    AddLegacyCropMapEntry( 78,  75, "Field Meadow grass");
                    AddLegacyCropMapEntry( 79,  76, "Fodder beet");
                    AddLegacyCropMapEntry( 80,  77, "French beans");
                    AddLegacyCropMapEntry( 81,  78, "Gherkin");
                    AddLegacyCropMapEntry( 82,  79, "Ginseng");
                    AddLegacyCropMapEntry( 83,  80, "Grain maize");
                    AddLegacyCropMapEntry( 84,  81, "Grass forage");
                    AddLegacyCropMapEntry( 85,  82, "Grassland");
                    AddLegacyCropMapEntry( 86,  83, "Green cabbage");
                    AddLegacyCropMapEntry( 87,  84, "Green peas");
                    AddLegacyCropMapEntry( 88,  85, "Hard fescue grass");
                    AddLegacyCropMapEntry( 89,  86, "Haricot beans");
                    AddLegacyCropMapEntry( 90,  87, "Headed cabbage");
                    AddLegacyCropMapEntry( 91,  88, "Hemp");
                    AddLegacyCropMapEntry( 92,  89, "Hops");
                    AddLegacyCropMapEntry( 93,  90, "Hypericum");
                    AddLegacyCropMapEntry( 94,  91, "Iceberg salad");
                    AddLegacyCropMapEntry( 95,  92, "Italian ryegrass");
                    AddLegacyCropMapEntry( 96,  93, "Jerusalem artichoke");
                    AddLegacyCropMapEntry( 97,  94, "Kale");
                    AddLegacyCropMapEntry( 98,  95, "Leek");
                    AddLegacyCropMapEntry( 99,  96, "Lettuce");
                    AddLegacyCropMapEntry(100,  97, "Lucerne");
                    AddLegacyCropMapEntry(101,  98, "Lupines");
                    AddLegacyCropMapEntry(102,  99, "Marrowfat peas");
                    AddLegacyCropMapEntry(103, 100, "Melon");
                    AddLegacyCropMapEntry(104, 101, "Mushrooms");
                    AddLegacyCropMapEntry(105, 102, "Onions");
                    AddLegacyCropMapEntry(106, 103, "Oregano");
                    AddLegacyCropMapEntry(107, 104, "Parsley");
                    AddLegacyCropMapEntry(108, 105, "Peanuts");
                    AddLegacyCropMapEntry(109, 106, "Picklers");
                    AddLegacyCropMapEntry(110, 107, "Poppy seed");
                    AddLegacyCropMapEntry(111, 108, "Potatoes sweet");
                    AddLegacyCropMapEntry(112, 109, "Potatoes for chips");
                    AddLegacyCropMapEntry(113, 110, "Potatoes for retail");
                    AddLegacyCropMapEntry(114, 111, "Potatoes for starch");
                    AddLegacyCropMapEntry(115, 112, "Pumpkins");
                    AddLegacyCropMapEntry(116, 113, "Radicchio");
                    AddLegacyCropMapEntry(117, 114, "Raddice");
                    AddLegacyCropMapEntry(118, 115, "Red beet");
                    AddLegacyCropMapEntry(119, 116, "Red cabbage");
                    AddLegacyCropMapEntry(120, 117, "Red Fescue grass");
                    AddLegacyCropMapEntry(121, 118, "Red kidney beans");
                    AddLegacyCropMapEntry(122, 119, "Rettich");
                    AddLegacyCropMapEntry(123, 120, "Rhubarb");
                    AddLegacyCropMapEntry(124, 121, "Salad");
                    AddLegacyCropMapEntry(125, 122, "Savoy cabbage");
                    AddLegacyCropMapEntry(126, 123, "Scorzonera");
                    AddLegacyCropMapEntry(127, 124, "Seed potatoes");
                    AddLegacyCropMapEntry(128, 125, "Sesame");
                    AddLegacyCropMapEntry(129, 126, "Shallots");
                    AddLegacyCropMapEntry(130, 127, "Silver Onions");
                    AddLegacyCropMapEntry(131, 128, "Spear grass");
                    AddLegacyCropMapEntry(132, 129, "Spinach");
                    AddLegacyCropMapEntry(133, 130, "Strawberries");
                    AddLegacyCropMapEntry(134, 131, "Stubble tuber");
                    AddLegacyCropMapEntry(135, 132, "Sugarbeet");
                    AddLegacyCropMapEntry(136, 133, "Sugarcane");
                    AddLegacyCropMapEntry(137, 134, "Sugar corn");
                    AddLegacyCropMapEntry(138, 135, "Tankard turnip");
                    AddLegacyCropMapEntry(139, 136, "Tickbean");
                    AddLegacyCropMapEntry(140, 137, "Tobacco");
                    AddLegacyCropMapEntry(141, 138, "Tomatoes");
                    AddLegacyCropMapEntry(142, 139, "Tuber fennel");
                    AddLegacyCropMapEntry(143, 140, "Turnip cabbage");
                    AddLegacyCropMapEntry(144, 141, "Turnip-rooted celery");
                    AddLegacyCropMapEntry(145, 142, "Vetch");
                    AddLegacyCropMapEntry(146, 143, "White beans");
                    AddLegacyCropMapEntry(147, 144, "White cabbage");
                    AddLegacyCropMapEntry(148, 145, "Wood carrot");
                    // No row has legacy tag 150, so FindByLegacyTag(150) returns null, and from
                    // the next row on the tag runs four above the ID (151 maps to 147).
                    AddLegacyCropMapEntry(149, 146, "Set aside");
                    AddLegacyCropMapEntry(151, 147, "Hyacinth");
                    AddLegacyCropMapEntry(152, 148, "Tulip");
                    AddLegacyCropMapEntry(153, 149, "Narcissus");
                    AddLegacyCropMapEntry(154, 150, "Gladiolus");
                    AddLegacyCropMapEntry(155, 151, "Crocus");
                    AddLegacyCropMapEntry(156, 152, "Lily");
                    AddLegacyCropMapEntry(157, 153, "Iris");
                    AddLegacyCropMapEntry(158, 154, "Dahlia");
                    AddLegacyCropMapEntry(159, 155, "Apples");
                    AddLegacyCropMapEntry(160, 156, "Pears");
                    AddLegacyCropMapEntry(161, 157, "Peaches");
                    AddLegacyCropMapEntry(162, 158, "Apricots");
                    AddLegacyCropMapEntry(163, 159, "Melons tree");
                    AddLegacyCropMapEntry(164, 160, "Oranges");
                    AddLegacyCropMapEntry(165, 161, "Lemons");
                    AddLegacyCropMapEntry(166, 162, "Almonds");
                    AddLegacyCropMapEntry(167, 163, "Vines");
                    AddLegacyCropMapEntry(168, 164, "Olives");
                    AddLegacyCropMapEntry(169, 165, "Jalapeno");
                    AddLegacyCropMapEntry(170, 166, "Cantaloupe");
                    AddLegacyCropMapEntry(171, 167, "Honeydew");
                    AddLegacyCropMapEntry(172, 168, "Squash");
                    AddLegacyCropMapEntry(173, 169, "Green Beans");
                    AddLegacyCropMapEntry(174, 170, "Lima Beans");
                    AddLegacyCropMapEntry(175, 171, "Sweet Corn");
                    AddLegacyCropMapEntry(176, 172, "Canary seed");

                    // These three tags fall inside the earlier runs but receive the IDs after the
                    // last one, 173 to 175; FindByLegacyTag(6) gives ID 173 "Corn", while
                    // FindByID(6) gives "Flax".
                    AddLegacyCropMapEntry(6, 173, "Corn");
                    AddLegacyCropMapEntry(23, 174, "Soybeans");
                    AddLegacyCropMapEntry(48, 175, "Cotton");
                }
                return _instance;
            }
        }

        /// <summary>
        /// Builds one entry and indexes it in all three tables, so every Find method returns the
        /// same object for a crop. The entry is created first, so a null name throws
        /// ArgumentNullException from its constructor before any table changes.
        /// </summary>
        protected static void AddLegacyCropMapEntry(int legacyTag, int id, string cropName) {
            LegacyCropMapEntry entry = new LegacyCropMapEntry(legacyTag, id, cropName);
            _htByLegacyTag.Add(legacyTag, entry);
            _htByID.Add(id, entry);
            _htByName.Add(cropName, entry);
            // Prepares a second name key without the space before a parenthesis: "Rice (Long)" is
            // also stored as "Rice(Long)", so both spellings find the entry, while a name like
            // "Corn silage" is stored once.
            string replacedName = cropName.Replace(" (", "(");
            // Replace only removes a space, so this case-insensitive compare is nonzero exactly
            // when the name contained " (" and the alternate key differs.
            if (string.Compare(cropName, replacedName, true, CultureInfo.InvariantCulture) != 0) {
                _htByName.Add(replacedName, entry);
            }
        }
        #endregion Construction

        /// <summary>
        /// Returns null for a tag with no row, e.g. 0 or 150.
        /// </summary>
        public LegacyCropMapEntry FindByLegacyTag(int legacyTag) {
            if (_htByLegacyTag.ContainsKey(legacyTag)) {
                // The as cast yields the stored entry, since AddLegacyCropMapEntry only ever
                // stores LegacyCropMapEntry objects.
                return _htByLegacyTag[legacyTag] as LegacyCropMapEntry;
            }
            return null;
        }

        /// <summary>
        /// Returns null for an ID with no row, e.g. 0 or 176.
        /// </summary>
        public LegacyCropMapEntry FindByID(int id) {
            if (_htByID.ContainsKey(id)) {
                return _htByID[id] as LegacyCropMapEntry;
            }
            return null;
        }

        /// <summary>
        /// Matching is exact and case-sensitive apart from the space-less alias; a null name makes
        /// Hashtable.ContainsKey throw ArgumentNullException instead of returning null.
        /// </summary>
        public LegacyCropMapEntry FindByName(string name) {
            if (_htByName.ContainsKey(name)) {
                return _htByName[name] as LegacyCropMapEntry;
            }
            return null;
        }
    }

    /// <summary>
    /// An entry of the LegacyCropMap, which translates between the new crop ID,
    /// the crop-name tag value, and the legacy crop tag.
    /// </summary>
    public class LegacyCropMapEntry {
        #region Private members

        /// <summary>
        /// All three values are fixed by the constructor, so an entry shared by the three tables
        /// cannot change under any of its keys.
        /// </summary>
        private readonly int _legacyTag;
        private readonly int _oid;
        private readonly string _cropName;

        #endregion Private members

        #region Construction

        /// <summary>
        /// Only the name is checked; tag and ID accept any int, including zero or negative values.
        /// </summary>
        public LegacyCropMapEntry(int legacyTag, int oid, string cropName) {
            if (cropName == null) {
                throw new ArgumentNullException("cropName");
            }
            _legacyTag = legacyTag;
            _oid = oid;
            _cropName = cropName;
        }
        #endregion Construction

        #region Public properties

        public int LegacyTag {
            get {
                return _legacyTag;
            }
        }

        /// <summary>
        /// Exposes the value stored as _oid, which is the second constructor argument.
        /// </summary>
        public int ID {
            get {
                return _oid;
            }
        }

        /// <summary>
        /// Returns the name as passed in, with its space before the parenthesis, even when the
        /// entry was found through the space-less alias.
        /// </summary>
        public string CropName {
            get {
                return _cropName;
            }
        }
        #endregion Public properties

    }
}

using System;
using System.Collections;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.IO;
using System.Xml;
using RallaRia.Core.Util;

namespace RallaRia.UnitSystem
{
    /// <summary>
    /// UnitSystemManager.
    /// </summary>
    [global::System.Serializable]
    public sealed class UnitSystemManager
    {
        #region Fields

        #region public fields...

        /// <summary>
        /// Read-only views over the private tables below; each collection keeps a back reference to
        /// this manager and reads its tables directly, so they hold no data of their own.
        /// </summary>
        public readonly UnitTypeCollection UnitTypes;
        public readonly UnitOfMeasureSystemCollection UnitOfMeasureSystems;
        public readonly UnitOfMeasureCollection UnitOfMeasures;

        #endregion

        #region private fields...

        /// <summary>
        /// Units of measure keyed by Label; written by SafelyAdd and read by the reference indexer,
        /// Count and enumeration of UnitOfMeasures.
        /// </summary>
        private Hashtable _unitOfMeasures;
        /// <summary>
        /// Unit systems keyed by DomainID; AddUnitOfMeasureSystem fills it in step with
        /// _unitOfMeasureSystemsDomainID, so both tables hold the same entries.
        /// </summary>
        private Hashtable _unitOfMeasureSystems;
        /// <summary>
        /// The only store of unit types, keyed by DomainID; AddUnitType rejects duplicates and the
        /// UnitTypes collection reads it.
        /// </summary>
        private Hashtable _unitTypesDomainID;
        /// <summary>
        /// Units of measure keyed by DomainID; CreateNewComposite looks up its generated composite
        /// keys here and PopStack resolves parsed IDs here.
        /// </summary>
        private Hashtable _unitOfMeasuresDomainID;
        private Hashtable _unitOfMeasureSystemsDomainID;
        /// <summary>
        /// Signature of each composite representation after flattening to base unit types, mapped
        /// to the first representation that produced that signature; filled at the end of loading.
        /// </summary>
        private Hashtable _simplifiedCompositeRepresentations;
        /// <summary>
        /// Both versions are set from the SchemaVersion and ContentVersion elements of the loaded
        /// XML and back the version properties.
        /// </summary>
        private Version _schemaVersion;
        private Version _contentVersion;

        /// <summary>
        /// Result caches kept out of serialization; one pair serves multiplication and one
        /// division, and each pair is split by the simplify flag so simplified and unsimplified
        /// results for the same operands never share an entry.
        /// </summary>
        [NonSerialized]
        private UomSimplifyCache _multiplyCache = new UomSimplifyCache();
        [NonSerialized]
        private UomSimplifyCache _divisionCache = new UomSimplifyCache();
        [NonSerialized]
        private UomSimplifyCache _multiplyCacheSimplify = new UomSimplifyCache();
        [NonSerialized]
        private UomSimplifyCache _divisionCacheSimplify = new UomSimplifyCache();

        /// <summary>
        /// Shared instance, built on first read of Instance under padlock.
        /// </summary>
        private static UnitSystemManager _instance = null;
        private static object padlock = new object();

        #endregion

        #endregion

        #region Constructors
        /// <summary>
        /// The collections are assigned before Initialize so they exist while loading runs; if
        /// Initialize throws, the exception leaves the Instance getter before _instance is
        /// assigned, so the next read of Instance tries the whole load again.
        /// </summary>
        private UnitSystemManager()
        {
            UnitTypes = new UnitTypeCollection(this);
            UnitOfMeasures = new UnitOfMeasureCollection(this);
            UnitOfMeasureSystems = new UnitOfMeasureSystemCollection(this);
            Initialize();
        }
        #endregion
        #region public properties ...

        /// <summary>
        /// Joins major and minor with a dot, e.g. major 3 and minor 0 give "3.0".
        /// </summary>
        public String SchemaVersion
        {
            get
            {
                return String.Format("{0}.{1}", SchemaVersionMajor, SchemaVersionMinor);
            }
        }
        /// <summary>
        /// Same format as SchemaVersion, built from the content version read at load time.
        /// </summary>
        public String ContentVersion
        {
            get
            {
                return String.Format("{0}.{1}", ContentVersionMajor, ContentVersionMinor);
            }
        }
        /// <summary>
        /// Reads the version parsed from the "major" attribute of the SchemaVersion element during
        /// loading.
        /// </summary>
        public int SchemaVersionMajor
        {
            get
            {
                return _schemaVersion.Major;
            }
        }
        public int SchemaVersionMinor
        {
            get
            {
                return _schemaVersion.Minor;
            }
        }
        public int ContentVersionMajor
        {
            get
            {
                return _contentVersion.Major;
            }
        }
        public int ContentVersionMinor
        {
            get
            {
                return _contentVersion.Minor;
            }
        }
        /// <summary>
        /// The embedded content is stored compressed and passed through StreamUtil.Decompress on
        /// every read; nothing is cached here, so repeated reads repeat the decompression.
        /// </summary>
        public byte[] UnitSystemContentBytes
        {
            get
            {
                return StreamUtil.Decompress(Strings.UnitSystemContent);
            }
        }

        /// <summary>
        /// UTF-8 text of the embedded content; ReadConfig hands this string to LoadFromResource
        /// when no configuration section exists.
        /// </summary>
        public String UnitSystemContent
        {
            get { return System.Text.Encoding.UTF8.GetString(UnitSystemContentBytes); }
        }

        /// <summary>
        /// Embedded schema, stored compressed like the content and decompressed on each read.
        /// </summary>
        public byte[] UnitSystemSchemaBytes
        {
            get
            {
                return StreamUtil.Decompress(Strings.UnitSystemSchema);
            }
        }

        /// <summary>
        /// UTF-8 text of the decompressed schema bytes.
        /// </summary>
        public String UnitSystemSchema
        {
            get { return System.Text.Encoding.UTF8.GetString(UnitSystemSchemaBytes); }
        }

        #endregion
        #region Internal Properties

        // performance caches
        internal UomSimplifyCache MultiplyCache
        {
            // Returns the unsimplified multiplication cache created with the instance.
            get
            {
                return this._multiplyCache;
            }
        }
        internal UomSimplifyCache DivisionCache
        {
            get
            {
                return this._divisionCache;
            }
        }
        internal UomSimplifyCache MultiplyCacheSimplify
        {
            get
            {
                return this._multiplyCacheSimplify;
            }
        }
        internal UomSimplifyCache DivisionCacheSimplify
        {
            get
            {
                return this._divisionCacheSimplify;
            }
        }

        // performance caches
        internal UomSimplifyCache GetMultiplyCache(bool simplify)
        {
            // Picks the multiplication cache matching the simplify flag, keeping results of the
            // two Simplify modes apart because the flag changes whether ExpandUnitTypes runs.
            if (simplify)
            {
                return this.MultiplyCacheSimplify;
            }
            return this.MultiplyCache;
        }
        internal UomSimplifyCache GetDivisionCache(bool simplify)
        {
            // Same choice as GetMultiplyCache, for division results.
            if (simplify)
            {
                return this.DivisionCacheSimplify;
            }
            return this.DivisionCache;
        }

        #endregion

        #region internal methods...

        /// <summary>
        /// A unit whose Label is already present is ignored without error; a new Label whose
        /// DomainID is already taken throws, so the label and DomainID tables stay in step. Both
        /// writes go through synchronized wrappers over the same underlying tables.
        /// </summary>
        internal void SafelyAdd(UnitOfMeasure unitOfMeasure)
        {
            if (!(_unitOfMeasures.ContainsKey(unitOfMeasure.Label)))
            {
                if (_unitOfMeasuresDomainID.ContainsKey(unitOfMeasure.DomainID))
                {
                    throw new UOMUnitOfMeasureException(Strings.ExistingDomainID);
                }
                else
                {
                    Hashtable tempHash1 = Hashtable.Synchronized(_unitOfMeasures);
                    tempHash1.Add(unitOfMeasure.Label, unitOfMeasure);
                    Hashtable tempHash2 = Hashtable.Synchronized(_unitOfMeasuresDomainID);
                    tempHash2.Add(unitOfMeasure.DomainID, unitOfMeasure);
                }
            }
        }

        /// <summary>
        /// Unlike SafelyAdd, a repeated DomainID is an error here and throws UOMUnitTypeException;
        /// a null argument throws ArgumentNullException.
        /// </summary>
        internal void AddUnitType(UnitType unitType)
        {
            if (unitType == null)
            {
                throw new ArgumentNullException("unitType");
            }
            if (_unitTypesDomainID.ContainsKey(unitType.DomainID))
            {
                throw new UOMUnitTypeException(Strings.ExistingDomainID);
            }
            _unitTypesDomainID.Add(unitType.DomainID, unitType);
        }

        /// <summary>
        /// Both tables are keyed by DomainID: a system already in _unitOfMeasureSystems is skipped
        /// silently, one present only in the DomainID table throws, otherwise it is added to both.
        /// </summary>
        internal void AddUnitOfMeasureSystem(UnitOfMeasureSystem unitOfMeasureSystem)
        {
            if (unitOfMeasureSystem == null)
            {
                throw new ArgumentNullException("unitOfMeasureSystem");
            }
            if (!(_unitOfMeasureSystems.ContainsKey(unitOfMeasureSystem.DomainID)))
            {
                if (_unitOfMeasureSystemsDomainID.ContainsKey(unitOfMeasureSystem.DomainID))
                {
                    throw new UOMUnitOfMeasureSystemException(Strings.ExistingDomainID);
                }
                _unitOfMeasureSystems.Add(unitOfMeasureSystem.DomainID, unitOfMeasureSystem);
                _unitOfMeasureSystemsDomainID.Add(unitOfMeasureSystem.DomainID, unitOfMeasureSystem);
            }
        }

        #endregion

        #region enumerations...

        /// <summary>
        /// Value of the "ID" entry in the configuration section; 0 selects loading from an XML
        /// file, and any other number matches no case in ReadConfig, so nothing is loaded and no
        /// error is raised.
        /// </summary>
        enum LoadMethods
        {
            enmLoadXML = 0,
        } ;
        #endregion

        #region public Instance...

        /// <summary>
        /// Every read takes the lock; the first read constructs the manager, which loads the whole
        /// catalogue before returning.
        /// </summary>
        public static UnitSystemManager Instance
        {
            get
            {
                lock (padlock)
                {
                    if (_instance == null)
                    {
                        _instance = new UnitSystemManager();
                    }
                    return _instance;
                }
            }

        }

        #endregion

        #region public methods...
        /// <summary>
        /// Translates from a Rate that contains a "Quantity1" composite portion to a Rate that contains a Quantity composite portion
        /// </summary>
        /// <param name="unitofMeasure"></param>
        /// <returns></returns>
        public UnitOfMeasure TranslateRateToQuantity(UnitOfMeasure unitofMeasure)
        {
            // Cuts the DomainID at its first '1' and drops the rest, e.g. "ab1cd" becomes "ab"; an
            // ID without '1' is looked up unchanged. The lookup goes through the string indexer,
            // which falls back to ParseDomainID when the ID is not registered.
            string tempString = unitofMeasure.DomainID;
            if (tempString.Contains("1"))
            {
                tempString = tempString.Remove(tempString.IndexOf("1"));
            }
            return UnitOfMeasures[tempString];

        }
        /// <summary>
        /// Creates a Rate (i.e. ton per acre) from a Quantity (i.e. tons) and time (acre)
        /// </summary>
        /// <param name="quantityUnitOfMeasure"></param>
        /// <param name="perUnitOfMeasure"></param>
        /// <returns></returns>
        public UnitOfMeasure TranslateQuantityToRate(UnitOfMeasure quantityUnitOfMeasure, UnitOfMeasure perUnitOfMeasure)
        {
            // Builds quantities of 1 in each unit and divides them so BaseNumber's division
            // operator works out the combined unit; only that unit is returned and the numeric
            // result is discarded.
            BaseNumber unitNumerator = new BaseNumber(1, quantityUnitOfMeasure);
            BaseNumber unitDenominator = new BaseNumber(1, perUnitOfMeasure);

            BaseNumber returnTemp = unitNumerator / unitDenominator;
            return returnTemp.SourceUnitOfMeasure;
        }
        /// <summary>
        /// Asks each unit type's UnitOfMeasures collection for an enumerator and discards it, so
        /// the only effect is whatever that collection's GetEnumerator does.
        /// </summary>
        public void CreateComposites()
        {
            foreach (UnitType tempUnitType in _unitTypesDomainID.Values)
            {
                tempUnitType.UnitOfMeasures.GetEnumerator();
            }
        }

        /// <summary>
        /// Simplifies, then converts finalValue into targetUnit when one is given. Any exception,
        /// including a failed conversion, makes this return null; finalValue is passed by reference
        /// and may already have been rescaled when that happens.
        /// </summary>
        public UnitOfMeasure Simplify(ref double finalValue, ArrayList unitOfMeasureComponents, bool simplify, UnitOfMeasure targetUnit)
        {
            UnitOfMeasure returnUOM;

            try
            {
                returnUOM = Simplify(ref finalValue, unitOfMeasureComponents, simplify);
                if (targetUnit != null)
                {
                    finalValue = returnUOM.ConvertTo(targetUnit, finalValue);
                    returnUOM = targetUnit;
                }
            }
            catch
            {
                returnUOM = null;
            }
            return returnUOM;
        }
        /// <summary>
        /// Converts into the first unit of targetUnitType when the simplified unit has another
        /// type; a null target type skips conversion. A null result from Simplify throws on the
        /// UnitType check, which the catch turns into a null return.
        /// </summary>
        public UnitOfMeasure Simplify(ref double finalValue, ArrayList unitOfMeasureComponents, bool simplify, UnitType targetUnitType)
        {
            UnitOfMeasure returnUOM;

            try
            {
                returnUOM = Simplify(ref finalValue, unitOfMeasureComponents, simplify);
                if (returnUOM.UnitType != targetUnitType && targetUnitType != null)
                {
                    finalValue = returnUOM.ConvertTo(targetUnitType.UnitOfMeasures[0], finalValue);
                    returnUOM = targetUnitType.UnitOfMeasures[0];
                }
            }
            catch
            {
                returnUOM = null;
            }
            return returnUOM;
        }
        /// <summary>
        /// Returns the simplified unit and rescales finalValue by the conversion factors of merged
        /// units. Example: components m^1 and cm^-1 with finalValue 5 merge into one cancelled
        /// length; if ConvertTo yields 0.01 for one centimetre in metres, the negative power
        /// divides, giving 500 and the "ratio" unit.
        /// </summary>
        public UnitOfMeasure Simplify(ref double finalValue, ArrayList unitOfMeasureComponents, bool simplify)
        {
            //first, try to simplify same scalar UnitOfMeasures..if fails
            //2nd, try to simplify same UnitTypes....if same "UnitTypes"
            //3rd, try expand everything and simplify same unit types..

            //keep a copy of the final value
            double tempFinalValue = finalValue;

            // build list of unit of measure components removing any nested lists
            ArrayList components = new ArrayList();
            // Flattens one level only: a composite with more than one component is replaced by its
            // components with powers multiplied, e.g. a composite [a^1, b^-1] at power 2 becomes
            // a^2 and b^-2. Single-component composites stay whole here and are opened later by
            // Expand.
            foreach (UnitOfMeasureComponent uomc in unitOfMeasureComponents)
            {
                if (uomc.UnitOfMeasure is UnitOfMeasureComposite && ((UnitOfMeasureComposite)uomc.UnitOfMeasure).UnitOfMeasureComponents.Count > 1)
                {
                    foreach (UnitOfMeasureComponent uomcDeconstructed in ((UnitOfMeasureComposite)uomc.UnitOfMeasure).UnitOfMeasureComponents)
                    {
                        // this step deconstructs any nested lists
                        components.Add(new UnitOfMeasureComponent(uomcDeconstructed.UnitOfMeasure, uomcDeconstructed.Power * uomc.Power));
                    }
                }
                else
                {
                    components.Add(uomc);
                }
            }

            //Simplify same unitTypes
            Hashtable tempList1 = ReduceSameUnitTypes(components, ref finalValue);

            // Every unit type cancelled out, so the result is dimensionless and the "ratio" unit
            // is returned from the shared instance.
            if (tempList1.Count == 0)
            {
                return UnitSystemManager.Instance.UnitOfMeasures["ratio"];
            }
            else if (tempList1.Count == 1)
            {
                // The loop body returns on its first pass: a single component at power 1 returns
                // its own unit, any other power is wrapped into a one-component composite such as
                // a^2.
                foreach (UnitOfMeasureComponent tempUOM in tempList1.Values)
                {
                    if (tempUOM.Power == 1)
                    {
                        return tempUOM.UnitOfMeasure;
                    }
                    else
                    {
                        ArrayList tempList2 = new ArrayList();
                        tempList2.Add(tempUOM);
                        return UnitOfMeasures.CreateNewComposite(tempList2);
                    }
                }
            }

            //reset final value, since "ReduceSameUnitTypes" may have been called with different local values for final value
            finalValue = tempFinalValue;

            //Expand
            ArrayList tempListLast = Expand(unitOfMeasureComponents, 1);
            Hashtable tempList = ReduceSameUnitTypes(tempListLast, ref finalValue);

            //Expand UnitTypes
            if (tempList.Count == 0)
            {
                // Everything cancelled after full expansion, so the result is "ratio".
                return UnitSystemManager.Instance.UnitOfMeasures["ratio"];
            }
            else if (tempList.Count == 1)
            {
                // Same single-survivor rule as the first attempt, applied to the fully expanded
                // list.
                foreach (UnitOfMeasureComponent tempUOM in tempList.Values)
                {
                    if (tempUOM.Power == 1)
                    {
                        return tempUOM.UnitOfMeasure;
                    }
                    else
                    {
                        ArrayList tempList2 = new ArrayList();
                        tempList2.Add(tempUOM);
                        return UnitOfMeasures.CreateNewComposite(tempList2);
                    }
                }
            }

            //reset final value, since "ReduceSameUnitTypes" may have been called with different local values for final value
            finalValue = tempFinalValue;

            // Only in simplify mode are units whose type has a composite representation replaced
            // by that representation's base components, with finalValue shifted into the
            // representation's scale.
            if (simplify)
            {
                tempListLast = ExpandUnitTypes(ref finalValue, tempListLast, 1);
            }
            // Third reduction, over the list expanded into base unit types when simplify is set or
            // just the fully expanded list otherwise.
            Hashtable tempListLast2 = ReduceSameUnitTypes(tempListLast, ref finalValue);


            if (tempListLast2.Count == 0)
            {
                return UnitSystemManager.Instance.UnitOfMeasures["ratio"];
            }

            // Copies the surviving components out of the hashtable, so their order follows the
            // table's internal order; that order becomes the component order of any composite
            // built below.
            ArrayList tempListLast3 = new ArrayList();
            foreach (UnitOfMeasureComponent tempUOM in tempListLast2.Values)
            {
                tempListLast3.Add(tempUOM);
            }

            // One component at power 1 needs no composite.
            if (tempListLast3.Count == 1 && ((UnitOfMeasureComponent)tempListLast3[0]).Power == 1)
            {
                return ((UnitOfMeasureComponent)tempListLast3[0]).UnitOfMeasure;
            }

            ArrayList tempListLast4 = new ArrayList();
            foreach (UnitOfMeasureComponent tempUOM in tempListLast3)
            {
                // A component with a power beyond ±1 becomes a composite at the absolute power,
                // wrapped at power ±1. Example: s^-2 gives dir = -2 / 2 = -1, so the entry becomes
                // a composite s^2 taken at power -1.
                if ((Math.Abs(tempUOM.Power)) > 1)
                {
                    double dir = tempUOM.Power / Math.Abs(tempUOM.Power);
                    ArrayList tempComp = new ArrayList();
                    tempComp.Add(new UnitOfMeasureComponent(tempUOM.UnitOfMeasure, Math.Abs(tempUOM.Power)));
                    UnitOfMeasure comp = UnitOfMeasures.CreateNewComposite(tempComp);
                    UnitOfMeasureComponent fincomp = new UnitOfMeasureComponent(comp, dir);
                    tempListLast4.Add(fincomp);
                }
                else
                {
                    // Powers of exactly 1 or -1 are kept as they are.
                    tempListLast4.Add(tempUOM);
                }
            }

            if (tempListLast4.Count == 1 && ((UnitOfMeasureComponent)tempListLast4[0]).Power == 1)
            {
                //this is the same as using this version of the Simplify function, but this method is faster
                return ((UnitOfMeasureComponent)tempListLast4[0]).UnitOfMeasure;
            }

            // Several components remain, so a composite is built; CreateNewComposite returns null
            // when no unit type has a matching composite representation and no existing unit
            // matches the generated key.
            UnitOfMeasure returnUOM = UnitOfMeasures.CreateNewComposite(tempListLast4);

            return returnUOM;

        }

        /// <summary>
        /// ReduceSameUnitTypes
        /// </summary>
        /// <param name="unitOfMeasureComponents"></param>
        /// <param name="finalValue"></param>
        /// <returns></returns>
        private Hashtable ReduceSameUnitTypes(ArrayList unitOfMeasureComponents, ref double finalValue)
        {
            // Keyed by unit type DomainID; the first unit seen for a type stays the representative
            // and later units of that type are converted into it, scaling finalValue. Example: m^1
            // then cm^1, with ConvertTo giving 0.01 for cm to m, leaves m^2 and multiplies
            // finalValue by 0.01. A null list gives an empty table.
            Hashtable tempList = new Hashtable(16);
            if (unitOfMeasureComponents != null)
            {
                foreach (UnitOfMeasureComponent tempUOM in unitOfMeasureComponents)
                {

                    if (tempList.ContainsKey(tempUOM.UnitOfMeasure.UnitType.DomainID) == true)
                    {
                        // this combines two unit of measures of the same unit type
                        // e.g. meter and centimeter
                        // represents a = a * x(conversion value) and a = a / x(conversion value)
                        UnitOfMeasureComponent tempUOM2 = tempList[tempUOM.UnitOfMeasure.UnitType.DomainID] as UnitOfMeasureComponent;
                        // Factor for one unit of the incoming measure expressed in the
                        // representative unit; the ConvertTo call is the only source of the
                        // factor, so offset units are handled however ConvertTo handles them.
                        double tempMult = 1;
                        tempMult = tempUOM.UnitOfMeasure.ConvertTo(tempUOM2.UnitOfMeasure, tempMult);
                        if (tempUOM2.Power + tempUOM.Power == 0)
                        {
                            // When the powers cancel, the factor is applied AbsPower times in
                            // total. Example: representative cm^2 meets m^-2; one ConvertTo gives
                            // 100, y = 1 gives one more pass for 10000, the entry is removed, and
                            // the negative power divides finalValue by 10000.
                            int y = (int)(tempUOM2.AbsPower - 1);
                            while (y > 0)
                            {
                                y--;
                                tempMult = tempUOM.UnitOfMeasure.ConvertTo(tempUOM2.UnitOfMeasure, tempMult);
                            }
                            tempList.Remove(tempUOM.UnitOfMeasure.UnitType.DomainID);
                        }
                        else
                        {
                            // Powers are added and the representative unit keeps its identity, so
                            // the merged entry is always in the first unit seen for that type.
                            tempList[tempUOM.UnitOfMeasure.UnitType.DomainID] = new UnitOfMeasureComponent(tempUOM2.UnitOfMeasure, tempUOM2.Power + tempUOM.Power);
                        }

                        // There should be no need to use ^ (pow) as the same unit type (e.g. Temperature, Length...), should technically have exponents that are equal, so simplify removes
                        // this difference i.E. if the unit of measure have same unit types than your powers are same.
                        // Since we are doing  Division first this in essence devides two powers..i.E.. they are after another.
                        // only exception is if they are negative exponents but you then can't use the exponent but dir (direction is important..Why use Pow functionat all?)
                        if (tempUOM.Power < 0)
                        {
                            finalValue = finalValue / tempMult;
                        }
                        else
                        {
                            finalValue = finalValue * tempMult;
                        }

                    }
                    else
                    {
                        // first instance of this unit type
                        // added to the hash of unit types
                        tempList.Add(tempUOM.UnitOfMeasure.UnitType.DomainID, tempUOM);
                    }
                }
            }
            // Values are UnitOfMeasureComponent objects; a type whose powers summed to zero has no
            // entry.
            return tempList;
        }

        /// <summary>
        /// Expand
        /// </summary>
        /// <param name="unitOfMeasureComponents"></param>
        /// <param name="power"></param>
        /// <returns></returns>
        private ArrayList Expand(ICollection unitOfMeasureComponents, double power)
        {
            // Recursively opens every composite, including single-component ones, multiplying
            // powers down the nesting; e.g. a composite [a^1, b^-1] at power 2 inside an outer
            // power 1 yields a^2 and b^-2. Scalar units come back as new component objects.
            ArrayList returnList = new ArrayList();
            foreach (UnitOfMeasureComponent tempUOM in unitOfMeasureComponents)
            {
                if (tempUOM.UnitOfMeasure is UnitOfMeasureComposite)
                {
                    ArrayList tempComps = Expand(((UnitOfMeasureComposite)(tempUOM.UnitOfMeasure)).UnitOfMeasureComponents, tempUOM.Power * power);
                    returnList.AddRange(tempComps);
                }
                else
                {
                    returnList.Add(new UnitOfMeasureComponent(tempUOM.UnitOfMeasure, tempUOM.Power * power));
                }

            }
            return returnList;
        }

        private ArrayList ExpandUnitTypes(ref double finalValue, ICollection unitOfMeasureComponents, double power)
        {
            // Replaces each unit whose type has a composite representation with the base
            // components of the type's first representation, recursing into those. The unit is
            // cast to UnitOfMeasureScalar, so this expects already expanded input, as Simplify
            // supplies after Expand.
            ArrayList returnList = new ArrayList();
            foreach (UnitOfMeasureComponent tempUOM in unitOfMeasureComponents)
            {
                // expand this unit of measure if its unit type contains a composite unit representation
                if (tempUOM.UnitOfMeasure.UnitType.HasCompositeRepresentation == true)
                {
                    // Only the first composite representation of the type is used; other
                    // representations are ignored here.
                    CompositeUnitRepresentation tempComposite = tempUOM.UnitOfMeasure.UnitType.CompositeUnitRepresentations[0];

                    // added the following 'if statement' to correct for multiple offsets
                    if (tempUOM.Power < 0)
                    {
                        // Negative power: value = (value * composite scale + composite offset -
                        // unit offset) / unit scale. Example: unit scale 1000, both offsets 0,
                        // composite scale 1, value 2 gives 0.002.
                        finalValue = (finalValue * (tempComposite.Scale) + (tempComposite.BaseOffset) - (((UnitOfMeasureScalar)(tempUOM.UnitOfMeasure)).BaseOffset)) / ((UnitOfMeasureScalar)(tempUOM.UnitOfMeasure)).Scale;
                    }
                    else
                    {
                        // Positive power: value = (value * unit scale + unit offset - composite
                        // offset) / composite scale. With the same numbers, value 2 gives 2000.
                        // The scaling is applied once per component, whatever the size of its
                        // power.
                        finalValue = ((finalValue * ((UnitOfMeasureScalar)(tempUOM.UnitOfMeasure)).Scale) + (((UnitOfMeasureScalar)(tempUOM.UnitOfMeasure)).BaseOffset) - (tempComposite.BaseOffset)) / (tempComposite.Scale);
                    }

                    // Children are expanded with the component's own power passed as the
                    // multiplier for their powers.
                    ArrayList tempComps = ExpandUnitTypes(ref finalValue, tempComposite.BaseConversionUnitOfMeasureComponents, tempUOM.Power);
                    returnList.AddRange(tempComps);
                }
                else
                {
                    returnList.Add(new UnitOfMeasureComponent(tempUOM.UnitOfMeasure, tempUOM.Power * power));
                }

            }
            return returnList;
        }
        #endregion

        #region private methods...
        /// <summary>
        /// Initialize
        /// </summary>
        private void Initialize()
        {
            // The tables must exist before ReadConfig because the loaders and Add methods write to
            // them straight away; 16 is only an initial capacity.
            _unitOfMeasures = new Hashtable(16);
            _unitOfMeasureSystems = new Hashtable(16);
            _unitTypesDomainID = new Hashtable(16);
            _unitOfMeasuresDomainID = new Hashtable(16);
            _unitOfMeasureSystemsDomainID = new Hashtable(16);
            _simplifiedCompositeRepresentations = new Hashtable(16);
            ReadConfig();
        }

        private void ReadConfig()
        {

            string xmlFilePath;
            // The section is read as a dictionary with "ID", "FileName" and "FileDir" entries; a
            // missing section switches to the embedded content.
            IDictionary configSettings = (IDictionary)System.Configuration.ConfigurationManager.GetSection("UnitSystemLoadMethod");
            if (configSettings != null)
            {
                try
                {
                    // XmlConvert parses the ID with invariant rules; a non-numeric value throws
                    // and is wrapped below as InvalidOperationException.
                    LoadMethods enmLoadMode = (LoadMethods)(XmlConvert.ToInt32((string)configSettings["ID"]));
                    switch (enmLoadMode)
                    {
                        case LoadMethods.enmLoadXML:
                            {
                                string xmlFileName = (String)configSettings["FileName"];
                                string xmlFileDir = (String)configSettings["FileDir"];
                                xmlFilePath = Path.Combine(xmlFileDir, xmlFileName);
                                if (Path.IsPathRooted(xmlFilePath) == false)
                                {
                                    xmlFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, xmlFilePath);
                                }
                                this.Load(xmlFilePath);
                            }
                            break;
                    }
                }
                catch (FileNotFoundException ex)
                {
                    // This catch must stay before the general one so a missing file surfaces as a
                    // configuration error rather than an operation error.
                    throw new ConfigurationErrorsException(Strings.XMLFileCanNotBeLoaded, ex);
                }
                catch (Exception ex)
                {
                    // Every other failure during loading, including malformed XML or duplicate
                    // IDs, is wrapped with the method name in the message.
                    throw new InvalidOperationException(String.Format(Strings.OperationError, "UnitSystemManager.ReadConfig()"), ex);
                }
            }
            else
            {
                try
                {
                    // Without a configuration section the catalogue always comes from the
                    // compressed embedded content.
                    this.LoadFromResource(this.UnitSystemContent);
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException(String.Format(Strings.OperationError, "UnitSystemManager.ReadConfig()"), ex);
                }
            }
        }

        private void Load(string xmlFilePath)
        {
            if (string.IsNullOrEmpty(xmlFilePath))
            {
                throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "UnitSystem.Load()"), "xmlFilePath");
            }
            // Setting XmlResolver to null stops the parser from fetching any external resource
            // referenced by the document.
            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            doc.Load(xmlFilePath);

            string domainID;
            string name = string.Empty;
            string labelDefault = string.Empty;

            Boolean useENDef = false;
            string nameDefEN = string.Empty;
            string labelDefEN = string.Empty;

            // The first SchemaVersion and ContentVersion elements anywhere in the document are
            // used; a missing element or attribute throws NullReferenceException, which ReadConfig
            // wraps.
            XmlNode element = doc.GetElementsByTagName("SchemaVersion")[0];
            _schemaVersion = new Version(Convert.ToInt32(element.Attributes["major"].Value), Convert.ToInt32(element.Attributes["minor"].Value));
            element = doc.GetElementsByTagName("ContentVersion")[0];
            _contentVersion = new Version(Convert.ToInt32(element.Attributes["major"].Value), Convert.ToInt32(element.Attributes["minor"].Value));


            // Matches UnitType elements at any depth; each is registered in document order.
            XmlNodeList unitTypeNodes = doc.GetElementsByTagName("UnitType");
            if (unitTypeNodes != null)
            {
                foreach (XmlNode tempUnitTypeNode in unitTypeNodes)
                {
                    if (tempUnitTypeNode is XmlElement)
                    {
                        // A missing domainID attribute throws; the localisation flags are reset
                        // for each unit type.
                        domainID = tempUnitTypeNode.Attributes["domainID"].Value;
                        useENDef = false;
                        nameDefEN = string.Empty;

                        XmlNodeList tempNodes = tempUnitTypeNode.ChildNodes;

                        // Starts as the first child node of any kind and is replaced by the first
                        // Name child when one exists; it is the last fallback for the display
                        // name.
                        XmlNode firstNodeName = tempNodes.Item(0);
                        bool firstName = true;

                        foreach (XmlNode obj in tempNodes)
                        {
                            if (obj.Name == "Name")
                            {
                                if (firstName)
                                {
                                    firstNodeName = obj;
                                    firstName = false;
                                }
                                // Name selection: the first Name whose locale is a
                                // case-insensitive prefix of the current culture name wins, e.g.
                                // culture "fr-CA" matches locale "fr"; otherwise the last "en" or
                                // "en-US" Name found is used; otherwise the first Name. A Name
                                // without a locale attribute throws.
                                if (CultureInfo.CurrentCulture.Name.StartsWith(obj.Attributes["locale"].Value, true, CultureInfo.InvariantCulture))
                                {
                                    name = obj.InnerText;
                                    useENDef = true;
                                    break;
                                }
                                else if ((String.Compare(obj.Attributes["locale"].Value, "en", true, CultureInfo.InvariantCulture) == 0) || String.Compare(obj.Attributes["locale"].Value, "en-US", true, CultureInfo.InvariantCulture) == 0)
                                {
                                    // If your country is XX then you may wish to default to en-YY instead of English.
                                    nameDefEN = obj.InnerText;
                                }
                            }
                        }
                        if (!useENDef)
                        {
                            // Case-insensitive compare to empty, true when no English fallback was
                            // found.
                            if (String.Compare(nameDefEN, String.Empty, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                name = firstNodeName.InnerText;
                            }
                            else
                            {
                                name = nameDefEN;
                            }
                        }


                        // The type is registered before its own Load runs, so a duplicate DomainID
                        // throws before its children are read.
                        UnitType unitType = new UnitType(this, name, domainID);
                        this.AddUnitType(unitType);
                        unitType.Load(tempUnitTypeNode as XmlElement);
                    }
                }
            }
            else
            {
                throw new XmlException(String.Format(Strings.XMLMissingElements, "UnitType"));
            }

            // Unit systems are read only after every unit type has been added and loaded.
            XmlNodeList unitOfMeasureSystemNodes = doc.GetElementsByTagName("UnitOfMeasureSystem");
            if (unitOfMeasureSystemNodes != null)
            {
                foreach (XmlNode tempUnitOfMeasureSystemNode in unitOfMeasureSystemNodes)
                {
                    if (tempUnitOfMeasureSystemNode is XmlElement)
                    {
                        domainID = tempUnitOfMeasureSystemNode.Attributes["domainID"].Value;

                        // Unlike the unit type loop, which scans only direct children, this
                        // collects Name elements from all descendants of the system element.
                        XmlNodeList nameNodes = ((XmlElement)tempUnitOfMeasureSystemNode).GetElementsByTagName("Name");

                        bool nameFound = false;
                        nameDefEN = string.Empty;
                        labelDefEN = string.Empty;


                        foreach (XmlNode nameNode in nameNodes)
                        {
                            // Same locale rules as for unit types, but each chosen Name must also
                            // carry a "label" attribute, which becomes the system's default label.
                            if (CultureInfo.CurrentCulture.Name.StartsWith(nameNode.Attributes["locale"].Value, true, CultureInfo.InvariantCulture))
                            {
                                name = nameNode.InnerText;
                                labelDefault = nameNode.Attributes["label"].Value;
                                nameFound = true;
                                break;
                            }
                            else if ((String.Compare(nameNode.Attributes["locale"].Value, "en", true, CultureInfo.InvariantCulture) == 0) || String.Compare(nameNode.Attributes["locale"].Value, "en-US", true, CultureInfo.InvariantCulture) == 0)
                            {
                                // If your country is XX then you may wish to default to en-YY instead of English.
                                nameDefEN = nameNode.InnerText;
                                labelDefEN = nameNode.Attributes["label"].Value;
                            }
                        }

                        if (!nameFound)
                        {
                            if (String.Compare(nameDefEN, string.Empty, true, CultureInfo.InvariantCulture) == 0)
                            {
                                // No matching or English Name: the first Name and its label are
                                // used; a system with no Name throws.
                                name = nameNodes.Item(0).InnerText;
                                labelDefault = nameNodes.Item(0).Attributes["label"].Value;
                            }
                            else
                            {
                                name = nameDefEN;
                                labelDefault = labelDefEN;
                            }
                        }

                        // Registered before Load, as for unit types, so a repeated DomainID is
                        // caught first.
                        UnitOfMeasureSystem unitOfMeasureSystem = new UnitOfMeasureSystem(this, domainID, name, labelDefault);
                        this.AddUnitOfMeasureSystem(unitOfMeasureSystem);
                        unitOfMeasureSystem.Load(tempUnitOfMeasureSystemNode as XmlElement);

                    }
                }

            }
            else
            {
                throw new XmlException(String.Format(Strings.XMLMissingElements, "UnitOfMeasureSystem"));
            }
            {
                // Builds the signature table: each composite representation is flattened to base
                // unit types, and the sorted type IDs and powers are concatenated, e.g. types "a"
                // at 1 and "b" at -2 give "a1b-2". Representations sharing a signature keep only
                // the first one found.
                foreach (UnitType tempUnitType in _unitTypesDomainID.Values)
                {
                    if (tempUnitType.CompositeUnitRepresentations != null)
                    {
                        for (int i = 0; i < tempUnitType.CompositeUnitRepresentations.Length; i++)
                        {
                            CompositeUnitRepresentation compositeUnitRepresentation = tempUnitType.CompositeUnitRepresentations[i];
                            SortedList tempSortedList = SimplifyCompositeRepresentation(compositeUnitRepresentation, 1);
                            String byUnitType = string.Empty;
                            for (int p = 0; p < tempSortedList.Count; p++)
                            {
                                byUnitType = String.Format("{0}{1}{2}", byUnitType, tempSortedList.GetKey(p), Convert.ToString(((UnitTypeComponent)tempSortedList.GetByIndex(p)).Power));
                            }
                            if (!_simplifiedCompositeRepresentations.ContainsKey(byUnitType))
                            {
                                _simplifiedCompositeRepresentations.Add(byUnitType, compositeUnitRepresentation);
                            }
                        }
                    }
                }
            }
        }

        private void LoadFromResource(string xmlContent)
        {
            // Takes the already decompressed XML text; an empty or null string throws before any
            // parsing.
            if (string.IsNullOrEmpty(xmlContent))
            {
                throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "xmlContent"));
            }

            XmlDocument doc = new XmlDocument();
            doc.XmlResolver = null;
            // LoadXml parses the string itself, with the resolver disabled as in Load; the steps
            // below match Load.
            doc.LoadXml(xmlContent);

            string domainID;
            string name = string.Empty;
            string labelDefault = string.Empty;

            Boolean useENDef = false;
            string nameDefEN = string.Empty;
            string labelDefEN = string.Empty;

            // Versions come from the first SchemaVersion and ContentVersion elements, as in the
            // file loader.
            XmlNode element = doc.GetElementsByTagName("SchemaVersion")[0];
            _schemaVersion = new Version(Convert.ToInt32(element.Attributes["major"].Value), Convert.ToInt32(element.Attributes["minor"].Value));
            element = doc.GetElementsByTagName("ContentVersion")[0];
            _contentVersion = new Version(Convert.ToInt32(element.Attributes["major"].Value), Convert.ToInt32(element.Attributes["minor"].Value));

            // Unit types are read before unit systems, in document order.
            XmlNodeList unitTypeNodes = doc.GetElementsByTagName("UnitType");
            if (unitTypeNodes != null)
            {
                foreach (XmlNode tempUnitTypeNode in unitTypeNodes)
                {
                    if (tempUnitTypeNode is XmlElement)
                    {
                        domainID = tempUnitTypeNode.Attributes["domainID"].Value;
                        useENDef = false;
                        nameDefEN = string.Empty;

                        XmlNodeList tempNodes = tempUnitTypeNode.ChildNodes;

                        XmlNode firstNodeName = tempNodes.Item(0);
                        bool firstName = true;

                        foreach (XmlNode obj in tempNodes)
                        {
                            if (obj.Name == "Name")
                            {
                                if (firstName)
                                {
                                    firstNodeName = obj;
                                    firstName = false;
                                }
                                // Locale match on prefix of the current culture name, then
                                // "en"/"en-US", then the first Name child.
                                if (CultureInfo.CurrentCulture.Name.StartsWith(obj.Attributes["locale"].Value, true, CultureInfo.InvariantCulture))
                                {
                                    name = obj.InnerText;
                                    useENDef = true;
                                    break;
                                }
                                else if ((String.Compare(obj.Attributes["locale"].Value, "en", true, CultureInfo.InvariantCulture) == 0) || String.Compare(obj.Attributes["locale"].Value, "en-US", true, CultureInfo.InvariantCulture) == 0)
                                {
                                    // If your country is XX then you may wish to default to en-YY instead of English.
                                    nameDefEN = obj.InnerText;
                                }
                            }
                        }
                        if (!useENDef)
                        {
                            if (String.Compare(nameDefEN, String.Empty, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                            {
                                name = firstNodeName.InnerText;
                            }
                            else
                            {
                                name = nameDefEN;
                            }
                        }


                        // Registration precedes Load, so a duplicate DomainID stops loading at
                        // once.
                        UnitType unitType = new UnitType(this, name, domainID);
                        this.AddUnitType(unitType);
                        unitType.Load(tempUnitTypeNode as XmlElement);
                    }
                }
            }
            else
            {
                throw new XmlException(String.Format(Strings.XMLMissingElements, "UnitType"));
            }

            // Unit systems follow once all unit types are in place.
            XmlNodeList unitOfMeasureSystemNodes = doc.GetElementsByTagName("UnitOfMeasureSystem");
            if (unitOfMeasureSystemNodes != null)
            {
                foreach (XmlNode tempUnitOfMeasureSystemNode in unitOfMeasureSystemNodes)
                {
                    if (tempUnitOfMeasureSystemNode is XmlElement)
                    {
                        domainID = tempUnitOfMeasureSystemNode.Attributes["domainID"].Value;

                        XmlNodeList nameNodes = ((XmlElement)tempUnitOfMeasureSystemNode).GetElementsByTagName("Name");

                        bool nameFound = false;
                        nameDefEN = string.Empty;
                        labelDefEN = string.Empty;


                        foreach (XmlNode nameNode in nameNodes)
                        {
                            // Name and label chosen by the same locale rules as in Load.
                            if (CultureInfo.CurrentCulture.Name.StartsWith(nameNode.Attributes["locale"].Value, true, CultureInfo.InvariantCulture))
                            {
                                name = nameNode.InnerText;
                                labelDefault = nameNode.Attributes["label"].Value;
                                nameFound = true;
                                break;
                            }
                            else if ((String.Compare(nameNode.Attributes["locale"].Value, "en", true, CultureInfo.InvariantCulture) == 0) || String.Compare(nameNode.Attributes["locale"].Value, "en-US", true, CultureInfo.InvariantCulture) == 0)
                            {
                                // If your country is XX then you may wish to default to en-YY instead of English.
                                nameDefEN = nameNode.InnerText;
                                labelDefEN = nameNode.Attributes["label"].Value;
                            }
                        }

                        if (!nameFound)
                        {
                            if (String.Compare(nameDefEN, string.Empty, true, CultureInfo.InvariantCulture) == 0)
                            {
                                name = nameNodes.Item(0).InnerText;
                                labelDefault = nameNodes.Item(0).Attributes["label"].Value;
                            }
                            else
                            {
                                name = nameDefEN;
                                labelDefault = labelDefEN;
                            }
                        }

                        UnitOfMeasureSystem unitOfMeasureSystem = new UnitOfMeasureSystem(this, domainID, name, labelDefault);
                        this.AddUnitOfMeasureSystem(unitOfMeasureSystem);
                        unitOfMeasureSystem.Load(tempUnitOfMeasureSystemNode as XmlElement);
                    }
                }

            }
            else
            {
                throw new XmlException(String.Format(Strings.XMLMissingElements, "UnitOfMeasureSystem"));
            }
            {
                // Same signature table as in Load, built over all loaded unit types.
                foreach (UnitType tempUnitType in _unitTypesDomainID.Values)
                {
                    if (tempUnitType.CompositeUnitRepresentations != null)
                    {
                        for (int i = 0; i < tempUnitType.CompositeUnitRepresentations.Length; i++)
                        {
                            CompositeUnitRepresentation compositeUnitRepresentation = tempUnitType.CompositeUnitRepresentations[i];
                            SortedList tempSortedList = SimplifyCompositeRepresentation(compositeUnitRepresentation, 1);
                            String byUnitType = string.Empty;
                            for (int p = 0; p < tempSortedList.Count; p++)
                            {
                                byUnitType = String.Format("{0}{1}{2}", byUnitType, tempSortedList.GetKey(p), Convert.ToString(((UnitTypeComponent)tempSortedList.GetByIndex(p)).Power));
                            }
                            if (!_simplifiedCompositeRepresentations.ContainsKey(byUnitType))
                            {
                                _simplifiedCompositeRepresentations.Add(byUnitType, compositeUnitRepresentation);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flattens a composite representation into base unit types: powers are multiplied down
        /// nested representations and summed when a type ID repeats. Example: [a^1, b^-1] where b
        /// is represented as [c^1, d^1] gives a1, c-1, d-1. Entries whose powers sum to zero are
        /// kept with power 0.
        /// </summary>
        private SortedList SimplifyCompositeRepresentation(CompositeUnitRepresentation compositeRepresentation, double power)
        {
            SortedList returnList = new SortedList();
            double tempPower;
            foreach (UnitTypeComponent tempUnitTypeComponent in compositeRepresentation.UnitTypeComponents)
            {
                // Power of this component scaled by the power of the enclosing representation.
                tempPower = power * tempUnitTypeComponent.Power;

                if (tempUnitTypeComponent.UnitType.HasCompositeRepresentation)
                {
                    // hash key formed by "UnitType Name" + power .. need to do this so can be ordered
                    // hash value is passed as an object and contains info on the UnitType type and its exponent to the new hash
                    CompositeUnitRepresentation tempComposite = tempUnitTypeComponent.UnitType.CompositeUnitRepresentations[0];
                    SortedList tempSortedList = SimplifyCompositeRepresentation(tempComposite, tempPower);
                    for (int i = 0; i < tempSortedList.Count; i += 1)
                    {
                        // Merges the nested result into this level, adding powers for type IDs
                        // already present.
                        if (returnList.ContainsKey(tempSortedList.GetKey(i)))
                        {
                            UnitTypeComponent tempComponent = returnList[tempSortedList.GetKey(i)] as UnitTypeComponent;
                            returnList[tempSortedList.GetKey(i)] = new UnitTypeComponent(tempComponent.UnitType, tempComponent.Power + ((UnitTypeComponent)tempSortedList.GetByIndex(i)).Power);
                        }
                        else
                        {
                            returnList.Add(tempSortedList.GetKey(i), tempSortedList.GetByIndex(i));
                        }
                    }
                }
                else
                {
                    // A base unit type: its scaled power is added to any earlier entry for the
                    // same DomainID.
                    if (returnList.ContainsKey(tempUnitTypeComponent.UnitType.DomainID))
                    {
                        tempPower += ((UnitTypeComponent)returnList[tempUnitTypeComponent.UnitType.DomainID]).Power;
                        returnList[tempUnitTypeComponent.UnitType.DomainID] = new UnitTypeComponent(tempUnitTypeComponent.UnitType, tempPower);
                    }
                    else
                    {
                        returnList.Add(tempUnitTypeComponent.UnitType.DomainID, new UnitTypeComponent(tempUnitTypeComponent.UnitType, tempPower));
                    }
                }
            }

            // A SortedList keyed by unit type DomainID, so the caller can build an
            // order-independent signature from it.
            return returnList;
        }
        #endregion

        #region Collection Classes

        #region UnitTypeCollection
        /// <summary>
        /// Read-only view of unit types by DomainID.
        /// </summary>
        [global::System.Serializable]
        public class UnitTypeCollection : ICollection
        {
            private readonly UnitSystemManager _unitSystem;

            internal UnitTypeCollection(UnitSystemManager unitSystem)
            {
                if (unitSystem == null)
                {
                    throw new ArgumentNullException("unitSystem");
                }
                _unitSystem = unitSystem;
            }

            /// <summary>
            /// UnitTypeCollection - accessor by  DomainID
            /// </summary>
            public UnitType this[string domainID]
            {
                get
                {
                    if (string.IsNullOrEmpty(domainID))
                    {
                        throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "domainID"));
                    }
                    else
                    {
                        // An unknown DomainID returns null rather than throwing; only a null or
                        // empty ID throws.
                        return _unitSystem._unitTypesDomainID[domainID] as UnitType;
                    }
                }
            }
            public Boolean IsSynchronized
            {
                get
                {
                    return _unitSystem._unitTypesDomainID.IsSynchronized;
                }
            }
            public int Count
            {
                get
                {
                    return _unitSystem._unitTypesDomainID.Count;
                }
            }
            public void CopyTo(Array array, int index)
            {
                // Hashtable.CopyTo copies DictionaryEntry pairs, whereas the typed overload below
                // copies the UnitType values.
                _unitSystem._unitTypesDomainID.CopyTo(array, index);
            }
            public void CopyTo(UnitType[] unitTypeArray, int index)
            {
                _unitSystem._unitTypesDomainID.Values.CopyTo(unitTypeArray, index);
            }
            public object SyncRoot
            {
                get
                {
                    return _unitSystem._unitTypesDomainID.SyncRoot;
                }
            }
            public IEnumerator GetEnumerator()
            {
                // Enumerates the values in the table's internal order, not in load order.
                return _unitSystem._unitTypesDomainID.Values.GetEnumerator();
            }
        }
        #endregion

        #region UnitOfMeasureCollection
        /// <summary>
        /// Count, CopyTo and enumeration read the label-keyed table, while the string indexer reads
        /// the DomainID table and builds composites for IDs it does not know.
        /// </summary>
        [global::System.Serializable]
        public class UnitOfMeasureCollection : ICollection
        {
            private readonly UnitSystemManager _unitSystem;

            internal UnitOfMeasureCollection(UnitSystemManager unitSystem)
            {
                if (unitSystem == null)
                {
                    throw new ArgumentNullException("unitSystem");
                }
                _unitSystem = unitSystem;
            }

            /// <summary>
            /// UnitOfMeasureCollection - accessor by  DomainID
            /// </summary>
            public UnitOfMeasure this[string domainID]
            {
                get
                {
                    if (string.IsNullOrEmpty(domainID))
                    {
                        throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "domainID"));
                    }
                    else
                    {
                        // A registered DomainID is returned directly; anything else is parsed as a
                        // composite expression, and an expression that cannot be resolved gives
                        // null.
                        UnitOfMeasure returnTemp = _unitSystem._unitOfMeasuresDomainID[domainID] as UnitOfMeasure;
                        if (returnTemp == null)
                        {
                            returnTemp = this.ParseDomainID(domainID);
                        }
                        return returnTemp;
                    }
                }
            }

            /// <summary>
            /// UnitOfMeasureCollection - accessor by  UnitOfMeasureReference
            /// </summary>
            public UnitOfMeasure this[UnitOfMeasureReference unitOfMeasureReference]
            {
                get
                {
                    if (unitOfMeasureReference == null)
                    {
                        throw new ArgumentNullException("unitOfMeasureReference", "UnitSystem.UnitOfMeasures[]");
                    }
                    else
                    {
                        // Resolves through the reference's Label, not its DomainID; an unknown
                        // label gives null.
                        return _unitSystem._unitOfMeasures[unitOfMeasureReference.Label] as UnitOfMeasure;
                    }
                }
            }

            // Pre conditions ;the uomComponents must not be null and its count is not Zero.
            internal UnitOfMeasure CreateNewComposite(ArrayList uomComponents)
            {
                // Null or empty input returns null rather than throwing.
                if (uomComponents == null || uomComponents.Count == 0)
                {
                    return null;
                }

                List<CompositeComponenets> lst_uomComponents = new List<CompositeComponenets>();
                List<CompositeComponenets> lst_uomCompRep = new List<CompositeComponenets>();
                bool uomFound = false;
                string hashKey = string.Empty;

                // Builds the composite's lookup key in component order: a composite unit
                // contributes "[id]power" with the full power text, a scalar unit "idpower" with
                // the power cut to an integer. Example: scalar "a" at 2 then scalar "b" at -1 give
                // "a2b-1"; the same components in another order give another key.
                foreach (UnitOfMeasureComponent component in uomComponents)
                {
                    if (component.UnitOfMeasure.UnitRepresentation is CompositeUnitRepresentation)
                    {
                        hashKey = String.Format("{0}[{1}]{2}", hashKey, component.UnitOfMeasure.DomainID, Convert.ToString(component.Power));
                    }
                    else
                    {
                        hashKey = String.Format("{0}{1}{2}", hashKey, component.UnitOfMeasure.DomainID, Convert.ToString((int)component.Power));
                    }
                }
                // A key already registered returns that unit and skips the search for a
                // representation.
                UnitOfMeasure returnTemp = _unitSystem._unitOfMeasuresDomainID[hashKey] as UnitOfMeasure;
                if (returnTemp != null)
                {
                    return returnTemp;
                }
                foreach (UnitOfMeasureComponent component in uomComponents)
                {
                    // Unit type and power pairs for comparing against composite representations.
                    lst_uomComponents.Add(new CompositeComponenets(component.UnitOfMeasure.UnitType.DomainID, component.Power));
                }

                // Scans every unit type's representations of exactly CompositeUnitRepresentation
                // type, stopping at the first whose type and power pairs match the input.
                foreach (UnitType tempUnitType in _unitSystem.UnitTypes)
                {
                    UnitRepresentation[] tempUnitRepresentations = tempUnitType.UnitRepresentations;
                    for (int i = 0; i < tempUnitRepresentations.Length; i++)
                    {
                        if (tempUnitRepresentations[i].GetType() == typeof(CompositeUnitRepresentation))
                        {
                            CompositeUnitRepresentation tempCompositeRepresentation = tempUnitRepresentations[i] as CompositeUnitRepresentation;

                            foreach (UnitTypeComponent component in tempCompositeRepresentation.UnitTypeComponents)
                            {
                                lst_uomCompRep.Add(new CompositeComponenets(component.UnitType.DomainID, component.Power));
                            }

                            // Order does not matter here, but powers must match exactly, so a^2
                            // does not match a representation asking for a^1 twice.
                            if (SameList(lst_uomComponents, lst_uomCompRep))
                            {
                                Stack orderUom = this.Reorder(uomComponents, tempCompositeRepresentation);//Order The list of UnitOfMeasure based on the newUomCompRep

                                ArrayList uomSystem = this.FindUOMSystem(uomComponents);//Find the UnitOfMeasure Systems this new composite UOM must be instantiated into.

                                // One composite is created per unit system found, and the one
                                // returned is from the last system in the list.
                                foreach (UnitOfMeasureSystem uom in uomSystem)
                                {
                                    returnTemp = tempCompositeRepresentation.CreateNewUOMComposite(_unitSystem._unitOfMeasureSystems[uom.DomainID] as UnitOfMeasureSystem, orderUom);
                                }

                                uomFound = true;

                                break;
                            }
                            // Reset so the next representation is compared from an empty list.
                            lst_uomCompRep.Clear();
                        }
                    }
                    if (uomFound)
                    {
                        break;
                    }
                }
                return returnTemp;

            }

            //Converts the DomainID in form of string into UnitOfmeasure objects and creates the requires composites
            //it also creates the new composite Unit of Measure
            private UnitOfMeasure ParseDomainID(string domainID)
            {
                // Tokenises the ID: runs of letters and underscores form unit IDs, runs of digits
                // and '-' form powers, and each token is pushed when the other kind starts.
                // Example: "a2b-1" pushes "a", "2", "b", "-1", and PopStack turns that into [b^-1,
                // a^2]. Other characters are skipped.
                if (string.IsNullOrEmpty(domainID))
                {
                    return null;
                }

                Stack stack = new Stack();

                string num = string.Empty;
                string unitOfMeasureDomainID = string.Empty;

                domainID = domainID.Trim();
                for (int i = 0; i < domainID.Length; i++)
                {
                    if (char.IsLetter(domainID, i) || String.Compare("_", domainID.Substring(i, 1), true, CultureInfo.InvariantCulture) == 0)
                    {
                        unitOfMeasureDomainID = String.Format("{0}{1}", unitOfMeasureDomainID, domainID.Substring(i, 1));
                        if (num != string.Empty)
                        {
                            stack.Push(num);
                            num = string.Empty;
                        }
                    }
                    else if (char.IsDigit(domainID, i) || String.Compare("-", domainID.Substring(i, 1), true, CultureInfo.InvariantCulture) == 0)
                    {
                        num = String.Format("{0}{1}", num, domainID.Substring(i, 1));
                        if (unitOfMeasureDomainID != string.Empty)
                        {
                            stack.Push(unitOfMeasureDomainID);
                            unitOfMeasureDomainID = string.Empty;
                        }
                    }
                    else if (String.Compare("[", domainID.Substring(i, 1), true, CultureInfo.InvariantCulture) == 0)
                    {
                        // Flushes whichever token is pending, then pushes the bracket as a marker
                        // that PopStack stops at.
                        if (String.Compare(num, string.Empty, true, CultureInfo.InvariantCulture) != 0)
                        {
                            stack.Push(num);
                            num = string.Empty;
                        }
                        else if (String.Compare(unitOfMeasureDomainID, string.Empty) != 0)
                        {
                            stack.Push(unitOfMeasureDomainID);
                            unitOfMeasureDomainID = string.Empty;
                        }
                        stack.Push(domainID.Substring(i, 1));
                    }
                    else if (String.Compare("]", domainID.Substring(i, 1), true, CultureInfo.InvariantCulture) == 0)
                    {
                        // Closing a group flushes the pending token and collapses the stack back
                        // to the marker; PopStack pushes the new composite's DomainID in place of
                        // the group, so the returned unit is only checked for null.
                        if (String.Compare(num, string.Empty, true, CultureInfo.InvariantCulture) != 0)
                        {
                            stack.Push(num);
                            num = string.Empty;
                        }
                        else if (String.Compare(unitOfMeasureDomainID, string.Empty, true, CultureInfo.InvariantCulture) != 0)
                        {
                            stack.Push(unitOfMeasureDomainID);
                            unitOfMeasureDomainID = string.Empty;
                        }
                        UnitOfMeasure tempUom = PopStack(stack);
                        if (tempUom == null)
                        {
                            return null;
                        }
                    }
                }

                // Flushes the last pending token before resolving the whole expression.
                if (String.Compare(num, string.Empty, true, CultureInfo.InvariantCulture) != 0)
                {
                    stack.Push(num);
                }
                else if (String.Compare(unitOfMeasureDomainID, string.Empty, true, CultureInfo.InvariantCulture) != 0)
                {
                    stack.Push(unitOfMeasureDomainID);
                }

                return PopStack(stack);
            }

            /// <summary>
            /// Pops (power, ID) pairs, power first because it was pushed last, until a '[' marker
            /// or an empty stack. A single item is looked up directly as a DomainID. Any unparsable
            /// power or unknown ID returns null. Components are collected in reverse text order,
            /// which is the order CreateNewComposite uses for its key.
            /// </summary>
            private UnitOfMeasure PopStack(Stack stack)
            {
                double power;
                UnitOfMeasure unitOfMeasure;
                string domainID;
                UnitOfMeasureComponent temp;
                ArrayList uomComponents = new ArrayList();
                bool stackEmpty = false;
                UnitOfMeasure returnTemp = null;
                if (stack.Count == 0)
                {
                    return null;
                }
                if (stack.Count == 1)
                {
                    return _unitSystem._unitOfMeasuresDomainID[stack.Pop()] as UnitOfMeasure;
                }

                while (stack.Count != 0)
                {
                    if (String.Compare((string)stack.Peek(), "[", true, CultureInfo.InvariantCulture) != 0)
                    {
                        try
                        {
                            power = Convert.ToDouble((string)stack.Pop());
                            domainID = (string)stack.Pop();
                        }
                        catch (Exception)
                        {
                            return null;
                        }

                        unitOfMeasure = _unitSystem._unitOfMeasuresDomainID[domainID] as UnitOfMeasure;
                        if (unitOfMeasure == null)
                        {
                            return null;
                        }

                        temp = new UnitOfMeasureComponent(unitOfMeasure, power);
                        uomComponents.Add(temp);
                    }
                    else
                    {
                        // Reached the group's marker: the collected components become one
                        // composite, the marker is replaced by that composite's DomainID so the
                        // enclosing level reads it as a unit ID followed by its power, and the
                        // loop stops.
                        stackEmpty = true;
                        returnTemp = CreateNewComposite(uomComponents);
                        if (returnTemp == null)
                        {
                            return null;
                        }
                        else
                        {
                            stack.Pop();
                            stack.Push(returnTemp.DomainID);
                            break;
                        }
                    }
                }

                // No marker was met, so the whole stack was consumed and all components form the
                // result.
                if (!stackEmpty)
                {
                    returnTemp = CreateNewComposite(uomComponents);
                    if (returnTemp == null)
                    {
                        return null;
                    }
                    else
                    {
                        stack.Push(returnTemp.DomainID);
                    }
                }

                return returnTemp;
            }

            /// <summary>
            /// Picks the component belonging to the fewest unit systems, then, for each of its
            /// systems, adds the system if every component belongs to it; otherwise "umsMixed" is
            /// added once. Example: a in {S1, S2} and b in {S1} give [S1]; if b is only in S3, the
            /// result is ["umsMixed"].
            /// </summary>
            private ArrayList FindUOMSystem(ArrayList uomComponents)
            {
                if (uomComponents.Count == 0 || uomComponents == null)
                {
                    throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "uomComponents"));
                }

                bool sharedByAll = true;
                ArrayList result = new ArrayList();

                // Starts from the first component and keeps the one with the smallest system
                // count, so ties keep the earliest.
                UnitOfMeasureComponent smallestComp = uomComponents[0] as UnitOfMeasureComponent;

                for (int j = 0; j < uomComponents.Count; j++)
                {
                    if ((uomComponents[j] as UnitOfMeasureComponent).UnitOfMeasure.UnitOfMeasureSystems.Count < smallestComp.UnitOfMeasure.UnitOfMeasureSystems.Count)
                    {
                        smallestComp = uomComponents[j] as UnitOfMeasureComponent;
                    }
                }

                foreach (UnitOfMeasureSystem uomSystem in smallestComp.UnitOfMeasure.UnitOfMeasureSystems)
                {
                    foreach (UnitOfMeasureComponent component in uomComponents)
                    {

                        if (component.UnitOfMeasure.UnitOfMeasureSystems.Contains(uomSystem))
                        {
                            sharedByAll = true;
                        }
                        else
                        {
                            sharedByAll = false;
                            break;
                        }
                    }
                    if (sharedByAll)
                    {
                        result.Add(uomSystem);
                    }
                    else if (!result.Contains(_unitSystem.UnitOfMeasureSystems["umsMixed"]))
                    {
                        result.Add(_unitSystem.UnitOfMeasureSystems["umsMixed"]);
                    }
                }

                return result;
            }

            /// <summary>
            /// True when both lists have the same length and every entry of the first has an equal
            /// entry somewhere in the second; two empty lists give false because the loop never
            /// runs.
            /// </summary>
            private Boolean SameList(List<CompositeComponenets> sortedList1, List<CompositeComponenets> sortedList2)
            {
                Boolean result = false;
                if (sortedList1.Count == sortedList2.Count)
                {
                    for (int i = 0; i < sortedList1.Count; i++)
                    {
                        CompositeComponenets temp = sortedList1[i];
                        result = false;
                        foreach (CompositeComponenets item in sortedList2)
                        {
                            if (temp == item)
                            {
                                result = true;
                                break;
                            }
                        }

                        if (!result)
                        {
                            break;
                        }
                    }
                }
                return result;
            }

            //this function reorders based on the compositeRepresentation.
            private Stack Reorder(ArrayList uomComponents, CompositeUnitRepresentation compositeRepresentation)
            {
                // For each component of the representation, in its order, takes the first unit
                // component with the same unit type and exactly the same power; unmatched
                // components are skipped. Pairs are pushed on a stack, so popping yields the
                // reverse of the representation's order.
                Stack orderList = new Stack();
                foreach (UnitTypeComponent component in compositeRepresentation.UnitTypeComponents)
                {
                    foreach (UnitOfMeasureComponent uomComponent in uomComponents)
                    {
                        if (component.UnitType == uomComponent.UnitOfMeasure.UnitType && component.Power == uomComponent.Power)
                        {
                            orderList.Push(new Pair(component, uomComponent.UnitOfMeasure));
                            break;
                        }
                    }
                }

                return orderList;
            }

            /// <summary>
            /// Value pair of unit type DomainID and power, compared by value so SameList can match
            /// lists built from different objects.
            /// </summary>
            internal class CompositeComponenets
            {
                private string _unitTypeDomainID;
                private double _power;

                public CompositeComponenets(string unitTypeDomainID, double power)
                {
                    this.UnitTypeDomainID = unitTypeDomainID;
                    this.Power = power;
                }

                public string UnitTypeDomainID
                {
                    get { return _unitTypeDomainID; }
                    set { _unitTypeDomainID = value; }
                }

                public double Power
                {
                    get { return _power; }
                    set { _power = value; }
                }

                /// <summary>
                /// The reference check comes first so both-null gives true; a null left side with a
                /// non-null right side gives false without calling Equals.
                /// </summary>
                public static bool operator ==(CompositeComponenets compositeComponent1, CompositeComponenets compositeComponent2)
                {
                    if (ReferenceEquals(compositeComponent1, compositeComponent2))
                    {
                        return true;
                    }

                    if (ReferenceEquals(null, compositeComponent1))
                    {
                        return false;
                    }

                    return compositeComponent1.Equals(compositeComponent2);
                }

                public static bool operator !=(CompositeComponenets compositeComponent1, CompositeComponenets compositeComponent2)
                {
                    // Defined through == so the two operators can never disagree.
                    return !(compositeComponent1 == compositeComponent2);
                }

                public override bool Equals(object obj)
                {
                    if (ReferenceEquals(null, obj))
                    {
                        return false;
                    }

                    if (ReferenceEquals(this, obj))
                    {
                        return true;
                    }

                    // Exact type check, so a subclass instance is never equal to a base instance.
                    if (obj.GetType() != typeof(CompositeComponenets))
                    {
                        return false;
                    }

                    return Equals((CompositeComponenets)obj);
                }

                public Boolean Equals(CompositeComponenets other)
                {
                    if (ReferenceEquals(null, other))
                    {
                        return false;
                    }

                    if (ReferenceEquals(this, other))
                    {
                        return true;
                    }

                    // String IDs compare by value; double.Equals treats two NaN powers as equal.
                    return Equals(other._unitTypeDomainID, _unitTypeDomainID) && other._power.Equals(_power);
                }

                public override int GetHashCode()
                {
                    unchecked
                    {
                        // Combines the ID hash (0 for null) and the power hash with multiplier
                        // 397, consistent with Equals; unchecked lets the product wrap instead of
                        // throwing.
                        return ((_unitTypeDomainID != null ? _unitTypeDomainID.GetHashCode() : 0) * 397) ^ _power.GetHashCode();
                    }
                }
            }

            public Boolean IsSynchronized
            {
                get
                {
                    // Reports on the Values collection of the label-keyed table.
                    return _unitSystem._unitOfMeasures.Values.IsSynchronized;
                }
            }
            public int Count
            {
                get
                {
                    return _unitSystem._unitOfMeasures.Values.Count;
                }
            }
            public void CopyTo(Array array, int index)
            {
                // Copies DictionaryEntry pairs keyed by Label; the typed overload below copies
                // only the UnitOfMeasure values.
                _unitSystem._unitOfMeasures.CopyTo(array, index);
            }
            public void CopyTo(UnitOfMeasure[] unitOfMeasureArray, int index)
            {
                _unitSystem._unitOfMeasures.Values.CopyTo(unitOfMeasureArray, index);
            }
            public object SyncRoot
            {
                get
                {
                    return _unitSystem._unitOfMeasures.SyncRoot;
                }
            }
            public IEnumerator GetEnumerator()
            {
                // Enumerates units from the label-keyed table in its internal order.
                return _unitSystem._unitOfMeasures.Values.GetEnumerator();
            }
        }
        #endregion

        #region UnitOfMeasureSystemCollection
        /// <summary>
        /// Read-only view of unit systems; both indexers look up by DomainID, one through each of
        /// the two system tables, which AddUnitOfMeasureSystem fills together.
        /// </summary>
        [global::System.Serializable]
        public class UnitOfMeasureSystemCollection : ICollection
        {
            private readonly UnitSystemManager _unitSystem;

            internal UnitOfMeasureSystemCollection(UnitSystemManager unitSystem)
            {
                if (unitSystem == null)
                {
                    throw new ArgumentNullException("unitSystem");
                }
                _unitSystem = unitSystem;
            }

            /// <summary>
            /// UnitOfMeasureSystemCollection - accessor by  DomainID
            /// </summary>
            public UnitOfMeasureSystem this[string domainID]
            {
                get
                {
                    if (string.IsNullOrEmpty(domainID))
                    {
                        throw new ArgumentException(String.Format(Strings.RequiredArgumentData, "domainID"));
                    }
                    else
                    {
                        // An unknown DomainID returns null; a null or empty ID throws.
                        return _unitSystem._unitOfMeasureSystemsDomainID[domainID] as UnitOfMeasureSystem;
                    }
                }
            }

            /// <summary>
            /// UnitOfMeasureSystemCollection - accessor by  UnitOfMeasureSystemReference
            /// </summary>
            public UnitOfMeasureSystem this[UnitOfMeasureSystemReference unitOfMeasureSystemReference]
            {
                get
                {
                    if (unitOfMeasureSystemReference == null)
                    {
                        throw new ArgumentNullException("unitOfMeasureSystemReference");
                    }
                    else
                    {
                        // Resolves through the reference's DomainID; a null reference throws
                        // ArgumentNullException.
                        return _unitSystem._unitOfMeasureSystems[unitOfMeasureSystemReference.DomainID] as UnitOfMeasureSystem;
                    }
                }
            }

            public Boolean IsSynchronized
            {
                get
                {
                    return _unitSystem._unitOfMeasureSystems.Values.IsSynchronized;
                }
            }
            public int Count
            {
                get
                {
                    return _unitSystem._unitOfMeasureSystems.Values.Count;
                }
            }
            public void CopyTo(Array array, int index)
            {
                // Unlike the other collections, the untyped CopyTo here copies the system values
                // rather than DictionaryEntry pairs.
                _unitSystem._unitOfMeasureSystems.Values.CopyTo(array, index);
            }
            public void CopyTo(UnitOfMeasureSystem[] unitOfMeasureSystemArray, int index)
            {
                _unitSystem._unitOfMeasureSystems.Values.CopyTo(unitOfMeasureSystemArray, index);
            }
            public object SyncRoot
            {
                get
                {
                    return _unitSystem._unitOfMeasureSystems.Values.SyncRoot;
                }
            }
            public IEnumerator GetEnumerator()
            {
                // Enumerates systems in the table's internal order.
                return _unitSystem._unitOfMeasureSystems.Values.GetEnumerator();
            }
        }
        #endregion

        #endregion
    } // End of public sealed class UnitSystemManager
} // End of namespace RallaRia.UnitSystem

using System.Collections.Generic;

namespace RallaRia.UnitSystem
{
    /// <summary>
    /// Represents the data stored in the cache memory.
    /// </summary>
    internal struct UomSimplifyCacheEntry
    {
        /// <summary>
        /// The value of the cache: one unit of measure.
        /// </summary>
        public UnitOfMeasure ResultUnitOfMeasure;

        /// <summary>
        /// The value of the cache: the conversion factor between two units of measure.
        /// </summary>
        public double ConversionFactor;

        /// <summary>
        /// The constructor of the <see cref="UomSimplifyCacheEntry"/> type.
        /// </summary>
        /// <param name="resultUnitOfMeasure">The value of the cache: one unit of measure.</param>
        /// <param name="conversionFactor">The value of the cache: the conversion factor between two units of measure.</param>
        public UomSimplifyCacheEntry(
            UnitOfMeasure resultUnitOfMeasure,
            double conversionFactor)
        {
            // Plain value struct; copies returned from the dictionary must be written back for
            // changes to persist.
            this.ResultUnitOfMeasure = resultUnitOfMeasure;
            this.ConversionFactor = conversionFactor;
        }
    }

    /// <summary>
    /// Performs cache operations in order to speed up the time required to simplify units of measure.
    /// </summary>
    internal class UomSimplifyCache
    {
        #region Fields

        /// <summary>
        /// Used to store the cache data.
        /// </summary>
        private Dictionary<UnitOfMeasure, Dictionary<UnitOfMeasure, UomSimplifyCacheEntry>> _uomSimplifyCache =
            new Dictionary<UnitOfMeasure, Dictionary<UnitOfMeasure, UomSimplifyCacheEntry>>(); 
        #endregion

        #region Methods
        /// <summary>
        /// Adds a cache entry into the cache memory.
        /// </summary>
        /// <param name="uom1">
        /// The first unit of measure.
        /// </param>
        /// <param name="uom2">
        /// The second unit of measure.
        /// </param>
        /// <param name="uomResult">
        /// The resulting unit of measure after simplifying the unit of measure division between 
        /// the first and the second unit of measures.
        /// </param>
        /// <param name="conversionFactor">
        /// The conversion factor between the first and the second unit of measure.
        /// </param>
        public void AddCacheEntry(UnitOfMeasure uom1, UnitOfMeasure uom2, UnitOfMeasure uomResult, double conversionFactor)
        {
            // Locks the outer dictionary so adds, lookups and clears from several threads do not
            // interleave.
            lock (_uomSimplifyCache)
            {
                // NaN and zero factors are silently not cached, so a later lookup for that pair
                // misses and the caller recomputes.
                if (!double.IsNaN(conversionFactor) && (0 != conversionFactor))
                {
                    // Two-level map keyed first by uom1 then uom2; the pair is ordered, so (A, B)
                    // and (B, A) are separate entries.
                    if (_uomSimplifyCache.ContainsKey(uom1))
                    {
                        Dictionary<UnitOfMeasure, UomSimplifyCacheEntry> cacheEntry0 = _uomSimplifyCache[uom1];
                        if (cacheEntry0.ContainsKey(uom2))
                        {
                            // The entry is a struct, so the copy is changed and then stored back;
                            // changing value alone would leave the cache untouched.
                            UomSimplifyCacheEntry value = cacheEntry0[uom2];
                            value.ResultUnitOfMeasure = uomResult;
                            value.ConversionFactor = conversionFactor;
                            cacheEntry0[uom2] = value;
                        }
                        else
                        {
                            cacheEntry0.Add(uom2, new UomSimplifyCacheEntry(uomResult, conversionFactor));
                        }
                    }
                    else
                    {
                        Dictionary<UnitOfMeasure, UomSimplifyCacheEntry> cacheEntry0 =
                            new Dictionary<UnitOfMeasure, UomSimplifyCacheEntry>();
                        cacheEntry0.Add(uom2, new UomSimplifyCacheEntry(uomResult, conversionFactor));
                        // Unit keys rely on UnitOfMeasure equality and hashing, which must not
                        // change while an entry is cached.
                        _uomSimplifyCache.Add(uom1, cacheEntry0);
                    }
                }            
            }
        }

        /// <summary>
        /// Retrieves a cache entry from the cache memory.
        /// </summary>
        /// <param name="uom1">
        /// The first unit of measure.
        /// </param>
        /// <param name="uom2">
        /// The second unit of measure.
        /// </param>
        /// <param name="uomResult">
        /// The simplification of the unit of measure division between 
        /// the first and the second unit of measures.
        /// </param>
        /// <param name="conversionFactor">
        /// The conversion factor between the first and the second unit of measures.
        /// </param>
        /// <returns>
        /// <c>true</c> if it finds a match;
        /// otherwise, <c>false</c>.
        /// </returns>
        public bool GetCacheEntry(UnitOfMeasure uom1, UnitOfMeasure uom2, out UnitOfMeasure uomResult, out double conversionFactor)
        {
            lock (_uomSimplifyCache)
            {
                if (_uomSimplifyCache.ContainsKey(uom1))
                {
                    IDictionary<UnitOfMeasure, UomSimplifyCacheEntry> cacheEntry0 = _uomSimplifyCache[uom1];
                    if (cacheEntry0.ContainsKey(uom2))
                    {
                        UomSimplifyCacheEntry value = cacheEntry0[uom2];
                        uomResult = value.ResultUnitOfMeasure;
                        conversionFactor = value.ConversionFactor;
                        return true;
                    }
                    else
                    {
                        // On a miss the factor is set to 1 so a caller ignoring the return value
                        // multiplies by a neutral factor.
                        uomResult = null;
                        conversionFactor = 1;
                        return false;
                    }
                }
                else
                {
                    uomResult = null;
                    conversionFactor = 1;
                    return false;
                }
            }
        }

        /// <summary>
        /// Clears all cache data.
        /// </summary>
        public void ClearCache()
        {
            lock (_uomSimplifyCache)
            {
                // Clearing discards every pair; later lookups miss until entries are added again.
                _uomSimplifyCache.Clear();
            }
        } 
        #endregion
    }
}

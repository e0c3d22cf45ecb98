using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// Contains information about the types or categories of pesticides.
    /// </summary>
    [Serializable]
    public class PesticideType : BaseInfo, IBucketItem
    {
        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public PesticideType() : base() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public PesticideType(int tag, string displayName, string longName) : 
            base(tag, displayName, longName)
        {
        }

        #endregion

        #region Public

        /// <summary>
        /// Returns the type for this components bucket.
        /// </summary>
        /// <returns></returns>
        public Type GetBucketType()
        {
            // Each pesticide type class gets a bucket keyed by its runtime type.
            return this.GetType();
        }

        #endregion
    }
}

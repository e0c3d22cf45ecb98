using System;

using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
    /// <summary>
    /// A single product that can be applied as an input. 
    /// Products are chemicals, fertilizers, gases, fuels, 
    /// mixtures, seed, treatments, and other agricultural 
    /// products.
    /// </summary>
    public abstract class Product : BaseInfo, IBucketItem
    {
        #region Constructors
        /// <summary>
        /// Default constructor.
        /// </summary>
        public Product() : base() { }
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="tag">
        /// A unique TAG for the product.
        /// </param>
        /// <param name="displayName">
        /// The display name for this product.
        /// </param>
        /// <param name="longName">
        /// The long name for this product.
        /// </param>
        public Product(int tag, string displayName, string longName)
            : base(tag, displayName, longName) { }

        #endregion

        #region Public Methods
        /// <summary>
        /// returns the bucket type for the product.
        /// </summary>
        /// <returns></returns>
        public Type GetBucketType()
        {
            // Every product shares one bucket under typeof(Product), whatever its subclass. This
            // is unlike the other bucket items in these models, which use GetType.
            return typeof(Product);
        }
        #endregion
    }
}

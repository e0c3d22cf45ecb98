using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
	/// <summary>
	/// Contains information about the types or categories of fertilizers.
	/// </summary>
	public class FertilizerType : BaseInfo, IBucketItem
	{
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public FertilizerType() : base() {}
    
    /// <summary>
    /// Constructor
    /// </summary>
		public FertilizerType(int tag, string displayName, string longName) : 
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
      // GetType is used, so each fertilizer type class gets its own bucket.
      return this.GetType();
    }

    #endregion
	}
}

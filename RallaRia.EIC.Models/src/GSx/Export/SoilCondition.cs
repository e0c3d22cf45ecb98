using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// The soil condition at the time of an operation. 
  /// </summary> 
  public class SoilCondition : BaseInfo, IBucketItem
  {
    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public SoilCondition() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public SoilCondition(int tag, string displayName, string longName)
        : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of the soil condition.
      return this.GetType();
    }
    #endregion
  }
}

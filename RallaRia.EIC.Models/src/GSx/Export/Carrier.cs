using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Specifies the carrier of a TankMix product.
  /// </summary>
  public class Carrier : BaseInfo, IBucketItem
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public Carrier() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public Carrier(int tag, string displayName, string longName) : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of the carrier.
      return this.GetType();
    }
    #endregion
  }
}

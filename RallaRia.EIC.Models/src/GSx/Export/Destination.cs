using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Represents the destination of a harvested crop.
  /// </summary>
  public class Destination : BaseInfo, IBucketItem
  {
    #region Constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    public Destination() : base()
    {
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public Destination(int tag, string displayName, string longName) : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of the destination.
      return this.GetType();
    }
    #endregion
  }
}

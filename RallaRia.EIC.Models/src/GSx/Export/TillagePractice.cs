using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Type used in tillage operation.
  /// </summary>
  public class TillagePractice : BaseInfo, IBucketItem
  {
    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public TillagePractice() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public TillagePractice(int tag, string displayName, string longName) : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of the practice.
      return this.GetType();
    }
    #endregion
  }
}

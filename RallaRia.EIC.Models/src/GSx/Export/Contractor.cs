using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains information about the contractors of a certain type.
  /// </summary>
  public class Contractor : BaseInfo, IBucketItem
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public Contractor() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public Contractor(int tag, string displayName, string longName) : base(tag, displayName, longName)
    {

    }
    #endregion

    // implementation of the public accessors and non-default constructors
    #region Public

    /// <summary>
    /// Returns the type for this components bucket.
    /// </summary>
    /// <returns></returns>
    public Type GetBucketType()
    {
      // The bucket is keyed by the runtime type of the contractor.
      return this.GetType();
    }

    #endregion
  }
}

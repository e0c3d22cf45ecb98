using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Represents a module identifier.
  /// </summary>
  public class ModuleID : BaseInfo, IBucketItem
  {
    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public ModuleID() : base()
    {
    }

    /// <summary>
    /// Constructor
    /// </summary>
    public ModuleID(int tag, string displayName, string longName) : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of this object.
      return this.GetType();
    }
    #endregion
  }
}

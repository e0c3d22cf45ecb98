using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Data related to a Tillage operation.
  /// </summary> 
  public class Tillage : BaseInfo, IBucketItem
  {
    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public Tillage() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public Tillage(int tag, string displayName, string longName) : base(tag, displayName, longName)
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
      // The bucket is keyed by the runtime type of the tillage.
      return this.GetType();
    }
    #endregion
  }
}

using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains information about the types or categories of implements.
  /// </summary>
  public class ImplementType : BaseInfo, IBucketItem
  {
    #region Internal Variables
    /// <summary>
    /// Implements of this type are held here; the collection is never replaced.
    /// </summary>
    private ImplementCollection _implementCollection = new ImplementCollection();
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public ImplementType() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public ImplementType(int tag, string displayName, string longName)
        : base(tag, displayName, longName)
    {
    }
    #endregion

    #region Accessors

    /// <summary>
    /// Each Implement object contains ImplementType
    /// as a parent for the Implement level.
    /// </summary>
    public ImplementCollection ImplementCollection
    {
      get { return _implementCollection; }
    }

    #endregion

    #region Public

    /// <summary>
    /// Returns the type for this components bucket.
    /// </summary>
    /// <returns></returns>
    public Type GetBucketType()
    {
      return this.GetType();
    }

    #endregion
  }
}

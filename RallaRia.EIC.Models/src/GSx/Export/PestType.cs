using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains information about pests of a certain type.
  /// </summary>
  public class PestType : BaseInfo, IBucketItem
  {
    #region Internal Variables
    /// <summary>
    /// Flags for this pest type live here; the collection is created once and has no setter.
    /// </summary>
    private FlagCollection _flagCollection = new FlagCollection();
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor
    /// </summary>
    public PestType() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public PestType(int tag, string displayName, string longName) :
      base(tag, displayName, longName)
    {

    }
    #endregion

    #region Accessors

    /// <summary>
    /// Contains a list of flags, where each flag is marking a location
    /// in the field for this pest type.
    /// </summary>
    public FlagCollection FlagCollection
    {
      get
      {
        return _flagCollection;
      }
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

using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains information about the types or categories of machines.
  /// </summary>
  public class MachineType : BaseInfo, IBucketItem
  {
    #region Internal Variables
    /// <summary>
    /// The machine list is created with the type and cannot be replaced.
    /// </summary>
    private MachineCollection _machineCollection = new MachineCollection();
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public MachineType() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public MachineType(int tag, string displayName, string longName)
        : base(tag, displayName, longName)
    {
    }
    #endregion

    #region Accessors

    /// <summary>
    /// Each Machine object contains MachineType as a parent for the Machine level.
    /// </summary>
    public MachineCollection MachineCollection
    {
      get { return _machineCollection; }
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

using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains information about the types or categories of other operations.
  /// </summary>
  public class OtherOperationType : BaseInfo, IBucketItem
  {
    #region Internal Variables
    /// <summary>
    /// The collection is created once and exposed without a setter.
    /// </summary>
    private OtherOperationCollection _otherOperation = new OtherOperationCollection();
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor
    /// </summary>
    public OtherOperationType() : base() { }

    /// <summary>
    /// Constructor
    /// </summary>
    public OtherOperationType(int tag, string displayName, string longName)
        : base(tag, displayName, longName)
    {
    }
    #endregion

    #region Accessors

    /// <summary>
    /// The is a list of OtherOperation objects that are assigned to this OtherOperationType.
    /// </summary>
    public OtherOperationCollection OtherOperation
    {
      get { return _otherOperation; }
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
      return this.GetType();
    }

    #endregion
  }
}

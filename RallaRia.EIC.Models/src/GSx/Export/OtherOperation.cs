/*
 * Represents a single operation classified by an OtherOperationType, which must never be null:
 * both constructors check it before storing it, and the setter repeats the check. Unlike
 * OtherOperationType, this class does not implement IBucketItem. Setting the type stores only the
 * reference and does not add this operation to the type's OtherOperation collection.
 */
using System;
using schema = RallaRia.EIC.Models.GSx.Common; 
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Contains an other operation of a certain type.
  /// </summary>
  public class OtherOperation : BaseInfo
  {
    // internal properties
    #region private

    private OtherOperationType _otherOperationType;
    
    #endregion

    #region Constructors

      /// <summary>
      /// Constructor
      /// </summary>
      public OtherOperation(OtherOperationType otherOperationType) : base()
      {
        if(otherOperationType == null)
          throw new System.ArgumentNullException(Models.OtherOperationType);

          _otherOperationType = otherOperationType;
      }
      
      /// <summary>
      /// Constructor
      /// </summary>
      public OtherOperation(OtherOperationType otherOperationType, int tag, string displayName, string longName)
          : base(tag, displayName, longName)
      {
        if(otherOperationType == null)
          throw new System.ArgumentNullException(Models.OtherOperationType);

          _otherOperationType = otherOperationType;
      }

    #endregion

    #region Accessors

    /// <summary>
    /// The type of the other operation.
    /// </summary>
    public OtherOperationType OtherOperationType
    {
      get
      {
        return _otherOperationType;
      }
      set
      {
        // The check runs before the assignment, so a rejected null leaves the previous type in
        // place.
        if(value == null)
          throw new System.ArgumentNullException(Models.OtherOperationType);

        _otherOperationType = value;
      }
    }

    #endregion
  }
}

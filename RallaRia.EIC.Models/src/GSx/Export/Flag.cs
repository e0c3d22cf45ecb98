using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  # region XmlComment
  /// <summary>
  /// Describes an information tag used to mark points on the field map.
  /// </summary>
  # endregion
	public class Flag : TagType, IBucketItem
	{
    // internal properties
    #region private

    private bool _isPest;
    private string _name = string.Empty;
    
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary>
    public Flag() : base() {}

    /// <summary>
    /// Constructor.
    /// </summary> 
    public Flag(int tag) : base(tag) {}

    /// <summary>
    /// Constructor.
    /// </summary>
    public Flag(int tag, string name, bool isPest) : base(tag) 
    {
      // The constructor stores the name raw; only the setter applies MakeValidLegacyName.
      if(name== null)
        throw new System.ArgumentNullException(Models.Name);

      _name = name;
      _isPest = isPest;
    }

    #endregion

    // Accessors
    #region Accessors

    /// <summary>
    /// The name of the flag.
    /// </summary>
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
          if(value == null)
            throw new System.ArgumentNullException(Models.Name);
          else
            _name = RallaRia.Utilities.StringValidation.MakeValidLegacyName(value);
        }
    }
    /// <summary>
    /// True if pest data, otherwise false: 
    /// </summary>
    public bool IsPest
    {
        get
        {
            return _isPest;
        }
        set
        {
            _isPest = value;
        }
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

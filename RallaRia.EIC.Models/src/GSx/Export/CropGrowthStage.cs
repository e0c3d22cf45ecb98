using System;

#region GSx Namespaces
using schema = RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Common;
#endregion

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Represents a particular stage of growth for a particular Crop.
  /// </summary>
  public class CropGrowthStage : BaseInfo
  {
    #region Private Variables
    private Crop _crop;
    #endregion

    #region Constructors
    /// <summary>
    /// Constructor.
    /// </summary>
    public CropGrowthStage(Crop crop)
        : base()
    {
      // A growth stage always has a parent crop; the constructors and the setter reject null.
      if (crop == null)
        throw new System.ArgumentNullException(Models.Crop);

      // The stage is not added to the crop's CropGrowthStage collection here.
      _crop = crop;
    }

    /// <summary>
    /// Constructor.
    /// </summary>
    public CropGrowthStage(Crop crop, int tag, string displayName, string longName) : base(tag, displayName, longName)
    {
      if (crop == null)
        throw new System.ArgumentNullException(Models.Crop);

      _crop = crop;
    }
     
    #endregion

    #region Accessors
    /// <summary> 
    /// This is the parent Crop object.
    /// </summary>
    public Crop Crop
    {
      get
      {
              return _crop;
      }
      set
      {
              if (value == null)
                  throw new System.ArgumentNullException(Models.Crop);

              _crop = value;
      }
    }     
    #endregion
  }
}

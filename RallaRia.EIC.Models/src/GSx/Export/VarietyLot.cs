using System;

using RallaRia.EIC.Models.GSx.Common;
using StringValidation = RallaRia.Utilities.StringValidation;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Represents a crop variety lot.
  /// </summary>
  public class VarietyLot
  {
    private CropVariety _cropVariety;
    /// <summary>
    /// A lot made with the single-argument constructor keeps an empty lot string, never null.
    /// </summary>
    private string _lot = string.Empty;

    /// <summary>Constructor which takes a CropVariety.</summary>
    /// <param name="cropVariety">The given crop variety.</param>
    public VarietyLot(CropVariety cropVariety)
    {
      if (cropVariety == null)
        throw new ArgumentNullException(Models.CropVariety);

      _cropVariety = cropVariety;
    }

    /// <summary> 
    /// Constructor for the <see cref="Direct.Models.GSx.Export.VarietyLot"/> class 
    /// with the Crop Variety object, Lot as a string.
    /// </summary> 
    /// <param name="cropVariety">The crop variety that has this VarietyLot.</param>
    /// <param name="lot">A unique lot of crop variety.</param>
    public VarietyLot(CropVariety cropVariety, string lot)
    {
      if (cropVariety == null)
        throw new ArgumentNullException(Models.CropVariety);

      if (lot == null)
        throw new ArgumentNullException(Models.lot);

      _lot = StringValidation.MakeValidLegacyName(lot);
      _cropVariety = cropVariety;
    }

    /// <summary> 
    /// Accessor for the Lot.
    /// </summary>
    /// <returns>A string which is the Lot.</returns>
    public string Lot
    {
      get { return _lot; }
      set
      {
        if (value == null)
          throw new ArgumentNullException(Models.lot);

        // Assigned lots are normalised with the legacy-name rule.
        _lot = StringValidation.MakeValidLegacyName(value);
      }
    }

    /// <summary> 
    /// Accessor for the CropVariety.
    /// </summary>
    /// <returns>A CropVariety object which is the parent of this VarietyLot.</returns>
    public CropVariety CropVariety
    {
      get { return _cropVariety; }
      set
      {
        if (value == null)
          throw new ArgumentNullException(Models.CropVariety);

        _cropVariety = value;
      }
    }
  }
}

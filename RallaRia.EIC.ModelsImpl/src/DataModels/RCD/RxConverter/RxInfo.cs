using System.Collections.Generic;
using System.Drawing;
using RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.RxConverter
{
  /// <summary>
  /// Prescription object.
  /// </summary>
  public class RxInfo : IRxInfo
  {
    #region Private Members
    /// <summary>
    /// The prescription bitmap
    /// </summary>
    private readonly Bitmap _prescriptionBitmap;
    /// <summary>
    /// The legend
    /// </summary>
    private readonly Dictionary<double, Color> _legend;
    #endregion Private Members

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="prescriptionBitmap">The prescription bitmap.</param>
    /// <param name="legend">The legend.</param>
    public RxInfo(Bitmap prescriptionBitmap, Dictionary<double, Color> legend)
    {
      // References are stored as given, so the caller shares the bitmap and the dictionary.
      _prescriptionBitmap = prescriptionBitmap;
      _legend = legend;
    }

    #region Public Properties

    /// <summary>
    /// Gets the prescription bitmap.
    /// </summary>
    /// <value>The prescription bitmap.</value>
    public Bitmap PrescriptionBitmap
    {
      get { return _prescriptionBitmap; }
    }

    /// <summary>
    /// Gets the legend.
    /// </summary>
    /// <value>The legend.</value>
    public Dictionary<double, Color> Legend
    {
      get { return _legend; }
    }

    #endregion Public Properties
  }
}

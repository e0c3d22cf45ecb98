/*
 * Carries a prescription bitmap and a legend mapping rate values to colors behind IRxInfo; both
 * references are stored as passed, so later changes the caller makes to the dictionary show
 * through Legend.
 */
using System.Collections.Generic;
using System.Drawing;

using Interfaces = RallaRia.EIC.Models.RCD;

namespace RallaRia.EIC.ModelsImpl.RCD.Converter
{
  public class RxInfo : Interfaces.IRxInfo
  {
    private readonly Bitmap _prescriptionBitmap;
    private readonly Dictionary<double, Color> _legend;

    public RxInfo(Bitmap prescriptionBitmap, Dictionary<double, Color> legend)
    {
      _prescriptionBitmap = prescriptionBitmap;
      _legend = legend;
    }

    #region IRxInfo Members

    public Bitmap PrescriptionBitmap
    {
      get { return _prescriptionBitmap; }
    }

    public Dictionary<double, Color> Legend
    {
      get { return _legend; }
    }

    #endregion
  }
}

/*
 * Holds one crop filter's settings: an ID, a name, and six variable-number limits for yield,
 * moisture, crop weight and standard payable moisture, all kept as plain get/set properties. A
 * filter is built either empty or from every value in one constructor. OverrideFrom merges another
 * filter into this one. It adopts the other filter's ID when this one's is zero and otherwise
 * requires the IDs to match. Each non-null value of the other filter then replaces this one's, and
 * variable numbers are taken as clones.
 */
using System;
using RallaRia.EIC.Models.Shape;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.RCD
{
  public class CropFilter
  {
    #region Properties...
    /// <summary>
    /// Starts as an empty string rather than null, so a default-constructed filter has a non-null
    /// Name until null is assigned.
    /// </summary>
    private string name = string.Empty;
    public CropFilter()
    {

    }

    public string Name
    {
      get { return this.name; }
      set { this.name = value; }
    }

    /// <summary>
    /// References are stored as given, with no null checks, so any limit may be null. OverrideFrom
    /// treats a null limit on the incoming filter as "not set".
    /// </summary>
    public CropFilter(int id, string name, IVariableNumber maximumYield, IVariableNumber minimumYield, IVariableNumber maximumMoisture,
      IVariableNumber minimumMoisture, IVariableNumber cropWeight, IVariableNumber standardPayableMoisture)
    {
      ID = id;
      Name = name;
      MaximumYield = maximumYield;
      MinimumYield = minimumYield;
      MaximumMoisture = maximumMoisture;
      MinimumMoisture = minimumMoisture;
      CropWeight = cropWeight;
      StandardPayableMoisture = standardPayableMoisture;
    }

    // Fields...
    private int id;
    public int ID
    {
      get { return this.id; }
      set { this.id = value; }
    }

    #endregion Properties...

    private IVariableNumber maximumYield;
    public IVariableNumber MaximumYield
    {
      get { return maximumYield; }
      set { maximumYield = value; }
    }

    private IVariableNumber minimumYield;
    public IVariableNumber MinimumYield
    {
      get { return minimumYield; }
      set { minimumYield = value; }
    }

    private IVariableNumber maximumMoisture;
    public IVariableNumber MaximumMoisture
    {
      get { return maximumMoisture; }
      set { maximumMoisture = value; }
    }

    private IVariableNumber minimumMoisture;
    public IVariableNumber MinimumMoisture
    {
      get { return minimumMoisture; }
      set { minimumMoisture = value; }
    }
    private IVariableNumber cropWeight;
    public IVariableNumber CropWeight
    {
      get { return cropWeight; }
      set { cropWeight = value; }
    }

    private IVariableNumber standardPayableMoisture;
    public IVariableNumber StandardPayableMoisture
    {
      get { return standardPayableMoisture; }
      set { standardPayableMoisture = value; }
    }

    /// <summary>
    /// A null argument leaves this filter unchanged.
    /// </summary>
    public void OverrideFrom(CropFilter cropFilterOverride)
    {
      if (cropFilterOverride != null)
      {
        // An ID of zero counts as unassigned. For example, this ID 0 with an override ID of 7
        // becomes 7, so the check below passes. This ID 5 against 7 throws before any other field
        // is touched.
        if (ID == 0)
          ID = cropFilterOverride.ID;

        if (ID != cropFilterOverride.ID)
          throw new ApplicationException(string.Format("ID's do not match {0} and {1}", ID, cropFilterOverride.ID));

        // Only null keeps the current name; an empty string overwrites it.
        if (cropFilterOverride.Name != null) // perfectly valid for this to be empty string.
          this.Name = cropFilterOverride.Name;

        // Limits are copied as clones of the override's values rather than as the same instance. A
        // null limit keeps this filter's own value.
        if (cropFilterOverride.MaximumYield != null)
          this.MaximumYield = (IVariableNumber)cropFilterOverride.MaximumYield.Clone();

        if (cropFilterOverride.MinimumYield != null)
          this.MinimumYield = (IVariableNumber)cropFilterOverride.MinimumYield.Clone();

        if (cropFilterOverride.MaximumMoisture != null)
          this.MaximumMoisture = (IVariableNumber)cropFilterOverride.MaximumMoisture.Clone();

        if (cropFilterOverride.MinimumMoisture != null)
          this.MinimumMoisture = (IVariableNumber)cropFilterOverride.MinimumMoisture.Clone();

        if (cropFilterOverride.CropWeight != null)
          this.CropWeight = (IVariableNumber)cropFilterOverride.CropWeight.Clone();

        if (cropFilterOverride.StandardPayableMoisture != null)
          this.StandardPayableMoisture = (IVariableNumber)cropFilterOverride.StandardPayableMoisture.Clone();
      }
    }
  }

}

namespace RallaRia.EquipmentInterface.GSxImportModel
{
  ///<summary>
  ///This class describes conditions in which the agricultural activity (seeding/application) is carried out.
  ///</summary>
  public class Conditions
  {
    #region CropID
    /// <summary>
    /// This is the crop ID specified by the task data manager that allows this crop record to link to a crop-specific file.
    /// </summary>
    private int _cropID;
    public int CropID
    {
      get { return _cropID; }
      set { _cropID = value; }
    }
    #endregion

    #region StageGrowthID
    ///<summary>
    /// The stage in the growth chain when the application or seeding takes place. 1 - Pre-Emergence, 2 - Post-Emergence. This  
    ///is intended for use with pesticide and seeding systems. For example, this provides some additional information to the 
    ///grower / administrator about the seeding process for a crop. This information will be hard coded as the OEMs should not
    ///need to store this information separately
    ///</summary>
    private int _stageGrowthID;
    public int StageGrowthID
    {
      get { return _stageGrowthID; }
      set { _stageGrowthID = value; }
    }
    #endregion

    #region SoilMoistureID
    ///<summary>
    /// The state of soil during the operation. 1 - Wet, 2 - Dry. This is intended for use within tillage. For example,
    ///this provides some additional information to the grower / administrator about when tillage is taking place. 
    ///This information will be hard coded as the OEMs should not need to store this information separately
    ///</summary>
    private int _soilMoistureID;
    public int SoilMoistureID
    {
      get { return (_soilMoistureID); }
      set { _soilMoistureID = value; }
    }
    #endregion

    #region TillageTypeID
    ///<summary>
    /// The type of till used by the implement: 1 - Reduced Till, 2 - Conventional Till. This is intended for use within tillage. 
    ///For example, this provides some additional information to the grower / administrator about what type of tillage has occurred.
    ///This information will be hard coded as the OEMs should not need to store this information separately. 
    ///</summary>
    private int _tillageTypeID;
    public int TillageTypeID
    {
      get { return (_tillageTypeID); }
      set { _tillageTypeID = value; }
    }
    #endregion

    #region ApplicationMethodID
    ///<summary>
    /// The method used to apply the product on the field. This is intended for use within the product dictionary. 
    ///For example, this provides some additional information to the grower / administrator about what farm mixing 
    ///process the grower has applied to the product (ST701) being applied. This information does not need to be 
    ///stored separately, as the OEMs will just hard-code this information.  
    ///</summary>
    private int _applicationMethodID;
    public int ApplicationMethodID
    {
      get { return (_applicationMethodID); }
      set { _applicationMethodID = value; }
    }
    #endregion

    /// <summary>
    /// Determines if this object is equal to the one passed in.
    /// </summary>
    /// <param name="obj">Object against which equality testing is done</param>
    /// <returns>True if objects are equal in all properties, false otherwise.</returns>
    public override bool Equals(object obj)
    {
      // Equality compares all five IDs. A subclass instance passes the is-check, so it can equal a
      // base instance.
      if (object.ReferenceEquals(obj, this))
      {
        return (true);
      }

      if (obj == null)
      {
        return (false);
      }

      if (!(obj is Conditions))
      {
        return (false);
      }

      Conditions condObj = (Conditions)obj;
      if ((condObj.ApplicationMethodID != ApplicationMethodID) ||
          (condObj.CropID != CropID) ||
          (condObj.SoilMoistureID != SoilMoistureID) ||
          (condObj.StageGrowthID != StageGrowthID) ||
          (condObj.TillageTypeID != TillageTypeID))
      {
        return (false);
      }

      return (true);
    }

    /// <summary>
    /// Returns a hash code for this object.
    /// </summary>
    /// <returns>Hash code value</returns>
    public override int GetHashCode()
    {
      // XOR of the five IDs. This is consistent with Equals, but equal IDs cancel out: with CropID
      // = SoilMoistureID = 3 and the others 0, the hash is 0. Mutating a Conditions object used as
      // a dictionary key would lose it.
      int hashCode = ApplicationMethodID;
      return (hashCode.GetHashCode() ^
          CropID.GetHashCode() ^
          SoilMoistureID.GetHashCode() ^
          StageGrowthID.GetHashCode() ^
          TillageTypeID.GetHashCode());
    }

    /// <summary>
    /// Creates and returns a clone of this Conditions
    /// </summary>
    /// <returns>a clone</returns>
    public Conditions Clone()
    {
      var c = new Conditions();
      c.CropID = CropID;
      c.ApplicationMethodID = ApplicationMethodID;
      c.SoilMoistureID = SoilMoistureID;
      c.StageGrowthID = StageGrowthID;
      c.TillageTypeID = TillageTypeID;
      return (c);
    }
  }
}

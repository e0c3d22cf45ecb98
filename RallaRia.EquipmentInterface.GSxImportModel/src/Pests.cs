namespace RallaRia.EquipmentInterface.GSxImportModel
{
  ///<summary>
  ///This class describes the type of weeds or insects that the user is trying to kill with the pesticide they are applying.
  ///</summary>
  public class Pests
  {
    #region PestType
    ///<summary>
    ///Type of Pest (circumstances)
    ///</summary>
    private int _pestType;
    public int PestType
    {
      get { return (_pestType); }
      set { _pestType = value; }
    }
    #endregion
    //---------------------------------------------------------
    #region PestID
    /// <summary>
    /// The name of the pest being targeted by this product (Leaf Hopper, Aphids..)
    /// </summary>
    private int _pestID;
    public int PestID
    {
      get { return (_pestID); }
      set { _pestID = value; }
    }
    #endregion

    /// <summary>
    /// Creates and returns a clone of this pest.
    /// </summary>
    public Pests Clone()
    {
      // Pests holds only two integers, so the clone fully matches its source.
      var p = new Pests();
      p.PestID = _pestID;
      p.PestType = _pestType;
      return p;
    }
  }
}

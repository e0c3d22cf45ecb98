using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
  ///<summary>
  ///Indicates the operator of the machine.
  ///Applicable only if task GC3 Files output is intended in the GSx Interface backend Shape Output.  
  ///</summary>
  public class Operator : TaggedEntity
  {
    private string _name = string.Empty;

    #region Name - GS3_2 Only, not part of GSx output
    /// <summary>
    /// The identifier network login name of this operator.
    /// </summary>
    public string Name {
      get { return _name; }
      set {
        _name = value;
      }
    }
    #endregion

    #region Clone
    /// <summary>
    /// Only Tag is copied, and only when specified. Name is not copied. The clone is parented to
    /// the target region.
    /// </summary>
    public Operator Clone(TaskRegion targetTaskRegion)
    {
      var oper = new Operator();
      if (TagSpecified) oper.Tag = Tag;
      oper.SetParent(targetTaskRegion);
      return oper;
    }
    #endregion
  }
}

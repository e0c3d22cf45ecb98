using System;
using schema = RallaRia.EIC.Models.GSx.Common;
using RepresentationHelper = RallaRia.RepresentationReference;
using RallaRia.EIC.Models.GSx.Common;

namespace RallaRia.EIC.Models.GSx.Export
{
  /// <summary>
  /// Collection of task objects performed on a field during a given season
  /// </summary>
  public class FieldPlan : BaseInfo
  {
    #region Internal Variables
    private Crop _crop;
    private Field _field;
    private TaskCollection _taskCollection = new TaskCollection();
    #endregion

    #region Constructors

    /// <summary>
    /// Constructor.
    /// </summary> 
    public FieldPlan(Field field) : base()
    {
      // A plan always needs a field. The crop is required only by the five-argument constructor
      // and may stay null otherwise.
      if (field == null)
        throw new System.ArgumentNullException(Models.Field);

      _field = field;
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    public FieldPlan(Field field, int tag, string displayName, string longName)
        : base(tag, displayName, longName)
    {
      if (field == null)
        throw new System.ArgumentNullException(Models.Field);

      _field = field;
    }

    /// <summary>
    /// Constructor.
    /// </summary> 
    public FieldPlan(Field field, int tag, string displayName, string longName, Crop crop) : base(tag, displayName, longName)
    {
      if (field == null)
        throw new System.ArgumentNullException(Models.Field);
      if (crop == null)
        throw new System.ArgumentNullException(Models.Crop);

        _field = field;
        _crop = crop;
    }
    #endregion

    #region Accessors

    /// <summary>
    /// The parent Field object.
    /// </summary>
    public Field Field
    {
      get
      {
              return _field;
      }
      set
      {
              if (value == null)
                  throw new ArgumentNullException(Models.Field);

              _field = value;
      }
    }        

    /// <summary>
    /// The parent Crop object.
    /// </summary>
    public Crop Crop
    {
      get
      {
              return _crop;
      }
      set
      {
              // The null error here uses a literal parameter name, unlike the resource name used
              // elsewhere.
              if (value == null)
                  throw new ArgumentNullException("Crop");

              _crop = value;
      }
    }

    /// <summary>
    /// The Tasks performed on this managment plan.
    /// </summary>
    public TaskCollection TaskCollection
    {
      get
      {
              // The task list is created with the plan and is never replaced.
              return _taskCollection;
      }
    }        
    #endregion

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

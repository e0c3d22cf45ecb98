/*
 * Keyword handlers for a GSD file reader. Each class is registered under a capitalized and a
 * lowercase spelling. Process turns the keyword's parameter string into fields, and Store writes
 * those fields into the reader's model. In the DefSection, Depth, FixRate and Flag handlers, Store
 * uses only what Process parsed, so Process must run first on the same instance. Depth and FixRate
 * look up objects already present in the active task region, and Flag updates the static
 * PointFlagKeyword.FlagId counter; Density, Diff and GPSTime only check the reader for null.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Diagnostics;
using RallaRia;
using RallaRia.Exceptions;

using RallaRia.EIC.Models.GSx;


using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;


namespace RallaRia.EIC.ModelsImpl.GSx.GSD 
{
  using RallaRia.EIC.Models.GSx.FileParser;

  /// <summary>
  /// Keyword Class for DefSection.
  /// </summary>
  /// <remarks>
  /// Defines a new section for the Loads in the task.  This keyword is followed by four integers. 
  /// The integers in sequence are the section number, the lateral offset, the inline offset and the width of the section.  
  /// These integers are integral units of millimeters.
  /// </remarks>
  [KeywordAttribute("DefSection")]
  [KeywordAttribute("defsection")]
  public class DefSectionKeyword : GSDKeyword
  {

    /// <summary>
    /// Section number from the first parameter, passed to the Section constructor in Store.
    /// </summary>
    private int number;
    /// <summary>
    /// Holds the section width from the fourth parameter, in millimetres; Store assigns it to the
    /// section's Length.
    /// </summary>
    private VariableNumber offset;
    /// <summary>
    /// Lateral offset from the second parameter, in millimetres.
    /// </summary>
    private VariableNumber XLocation;
    /// <summary>
    /// Inline offset from the third parameter, in millimetres.
    /// </summary>
    private VariableNumber YLocation;




    public DefSectionKeyword()
    {
      KeywordName = "DefSection";
    }

    public override void Process(Parser parser, string parameters)
    {
      base.Process(parser, parameters);

      // Needs at least four tokens after Utility.ArrayTakeOutSpaces, each read as a whole number
      // with invariant culture, so "12 -300 450 6000" gives section 12, lateral offset -300 mm,
      // inline offset 450 mm and width 6000 mm.
      string[] splitParams = parameters.Split(' ');
      ArrayList strParamsArray = Utility.ArrayTakeOutSpaces(splitParams);
      // Determine the units to be used in conversion
      UnitOfMeasure unitOfMeasure
        = UnitSystemManager.Instance.UnitOfMeasures["mm"];

      // Populate the fields
      number = Convert.ToInt32(strParamsArray[0], CultureInfo.InvariantCulture.NumberFormat);
      XLocation = new VariableNumber(RepresentationInstanceList.vrLateralOffset, unitOfMeasure, Convert.ToInt32(strParamsArray[1], CultureInfo.InvariantCulture.NumberFormat));
      YLocation = new VariableNumber(RepresentationInstanceList.vrInlineOffset, unitOfMeasure, Convert.ToInt32(strParamsArray[2], CultureInfo.InvariantCulture.NumberFormat));

      offset = new VariableNumber(RepresentationInstanceList.vrSectionWidth, unitOfMeasure, Convert.ToInt32(strParamsArray[3], CultureInfo.InvariantCulture.NumberFormat));
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // The section is built against reader.ActiveTaskRegion and then added to that same region,
      // so the region must be set before Store runs.
      RallaRia.EIC.Models.GSx.Import.Section section =
                      new RallaRia.EIC.Models.GSx.Import.Section(number, reader.ActiveTaskRegion, null);
      section.Length = this.offset;

      section.XLocation = this.XLocation;

      section.YLocation = this.YLocation;

      reader.ActiveTaskRegion.AddSection(section);
    }
  }

  /// <summary>
  /// Keyword Class for Density
  /// </summary>
  [KeywordAttribute("density")]
  [KeywordAttribute("Density")]
  public class DensityKeyword : GSDKeyword
  {
    public DensityKeyword()
    {
      KeywordName = "Density";
    }

    /// <summary>
    /// Only checks the reader; nothing from this keyword is written to it.
    /// </summary>
    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
    }
  }

  /// <summary>
  /// Keyword Class for Depth.
  /// </summary>
  [KeywordAttribute("Depth")]
  [KeywordAttribute("depth")]
  public class DepthKeyword : GSDKeyword
  {

    /// <summary>
    /// Depth of cut or fill tool
    /// </summary>
    private BaseNumber depth;
    /// <summary>
    /// ID of an operation that must already exist in the active task region when Store runs.
    /// </summary>
    private int operationUniqueID;
    /// <summary>
    /// Becomes false when the second parameter is "off"; Store then passes an empty BaseNumber as
    /// the depth.
    /// </summary>
    private bool operationOn = true;

    public DepthKeyword()
    {
      KeywordName = "Depth";
    }

    /// <summary>
    /// Parses the Depth keyword.
    /// </summary>
    /// <param name="parser"></param>
    /// <param name="parameters"></param>
    public override void Process(Parser parser, string parameters)
    {
      base.Process(parser, parameters);
      string[] splitParams = parameters.Split(' ');
      ArrayList strParamsArray
        = Utility.ArrayTakeOutSpaces(splitParams);
      operationUniqueID = Convert.ToInt32(strParamsArray[0],
                                          CultureInfo.InvariantCulture.NumberFormat);
      // The second token is compared case-insensitively with "off"; anything else is parsed as a
      // depth, so "5 -120" gives operation 5 with depth 120 mm because Math.Abs drops the sign.
      operationOn = !(string.Compare(strParamsArray[1].ToString(), "off",
                                     true, CultureInfo.InvariantCulture) == 0);
      // Determine the units to be used in conversion
      UnitOfMeasure unitOfMeasure =
        UnitSystemManager.Instance.UnitOfMeasures["mm"];

      if (operationOn)
      {
        // Populate the fields
        depth = new BaseNumber(Math.Abs(GSDKeyword.ConvertToDouble(strParamsArray[1])), unitOfMeasure);
      }

      else
      {
        // Off case: a default-constructed BaseNumber is kept instead of a measured depth.
        depth = new BaseNumber();
      }
    }


    /// <summary>
    /// Saves the parsed information about a depth to the active task being 
    /// exported from SMS.
    /// </summary>
    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // The operation is found by the ID from Process; if none matches, an error naming the ID and
      // the keyword is raised through ExceptionManager.
      RallaRia.EIC.Models.GSx.Import.Operation operation
        = reader.ActiveTaskRegion.GetOperation(operationUniqueID);
      if (operation == null)
      {
        ExceptionManager.Throw(new ApplicationException(
          string.Format(CultureInfo.CurrentCulture,
          ModelsImpl.MissingOperation, operationUniqueID, this.KeywordName)
            ));
      }

      // The depth is recorded for that operation in the reader's InfrequentlyChangingDataMap, not
      // set on the operation object itself.
      reader.InfrequentlyChangingDataMap.SetOperationDepth(operation, this.depth);

    }
  }

  /// <summary>
  /// Keyword Class for Diff
  /// </summary>
  [KeywordAttribute("Diff")]
  [KeywordAttribute("diff")]
  public class DiffKeyword : GSDKeyword
  {
    public DiffKeyword()
    {
      KeywordName = "Diff";
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        // Only checks the reader; nothing from this keyword is stored.
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
    }
  }

  /// <summary>
  /// Keyword Class for Farm
  /// </summary>
  [KeywordAttribute("Farm")]
  [KeywordAttribute("farm")]
  public class FarmKeyword : KeywordIntValue
  {
    public FarmKeyword()
    {
      KeywordName = "Farm";
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // Value comes from the KeywordIntValue base and becomes the farm's tag; the farm's name is
      // then taken from the root Assign list.
      reader.Farm.Tag = Value;
      if (reader.RootModelObjects.Assign != null)
      {
        foreach (RallaRia.EIC.Models.GSx.Import.Assign a in
                 reader.RootModelObjects.Assign)
        {
          // An entry must match both the ID and the Farm entity; with several matches the last
          // one's name is kept, and no match or a null Assign list leaves the name unchanged.
          if (a.ID == this.Value)
          {
            if (a.Entity == RallaRia.EIC.Models.GSx.Import.AssignEntity.Farm)
            {
              reader.Farm.Name = a.Name;
            }
          }
        }
      }
    }
  }

  /// <summary>
  /// Keyword Class for Field
  /// </summary>
  [KeywordAttribute("Field")]
  [KeywordAttribute("field")]
  public class FieldKeyword : KeywordIntValue
  {
    public FieldKeyword()
    {
      KeywordName = "Field";
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // Same lookup as for Farm, but only entries with the Field entity supply the field's name.
      reader.Field.Tag = Value;
      if (reader.RootModelObjects.Assign != null)
      {
        foreach (RallaRia.EIC.Models.GSx.Import.Assign a in
                 reader.RootModelObjects.Assign)
        {
          if (a.ID == this.Value)
          {
            if (a.Entity == RallaRia.EIC.Models.GSx.Import.AssignEntity.Field)
            {
              reader.Field.Name = a.Name;
            }
          }
        }
      }



    }
  }

  /// <summary>
  /// Keyword Class for FixRate
  /// </summary>
  [KeywordAttribute("fixrate")]
  [KeywordAttribute("FixRate")]
  public class FixRateKeyword : GSDKeyword
  {
    private RallaRia.EIC.Models.GSx.Import.FixRate fixRate;
    /// <summary>
    /// Rate ID used in Store to find the section rate in the active task region.
    /// </summary>
    private int fixRateID;

    public FixRateKeyword()
    {
      KeywordName = "FixRate";
    }

    public override void Process(Parser parser, string parameters)
    {
      base.Process(parser, parameters);
      string[] splitParams = parameters.Split(' ');
      ArrayList strParamsArray
        = Utility.ArrayTakeOutSpaces(splitParams);

      // The second token is lowercased before Enum.IsDefined, which compares names exactly, so
      // only a token that matches an enum name once lowercased passes; Enum.Parse below then
      // ignores case.
      if (!Enum.IsDefined(typeof(RallaRia.EIC.Models.GSx.Import.FixRate),
                       strParamsArray[1].ToString().ToLower(CultureInfo.InvariantCulture)))
      {
        ExceptionManager.Throw(new ArgumentException(
                                 string.Format(CultureInfo.CurrentCulture,
                                 ModelsImpl.UnexpectedFixRateValue,
                                 this.KeywordName, strParamsArray[1])));
      }
      fixRateID = Convert.ToInt32(strParamsArray[0],
                                  CultureInfo.InvariantCulture.NumberFormat);
      fixRate = (RallaRia.EIC.Models.GSx.Import.FixRate)Enum.Parse(typeof(RallaRia.EIC.Models.GSx.Import.FixRate),
                                 strParamsArray[1].ToString(), true);
    }

    /// <summary>
    /// Saves the parsed information about the Fixed Rate Keyword to the active
    /// task being exported from SMS.
    /// </summary>
    /// <param name="reader"></param>
    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      RallaRia.EIC.Models.GSx.Import.SectionRate sectionRate
        = reader.ActiveTaskRegion.GetSectionRate(fixRateID);

      // A missing rate and a returned rate whose RateId differs from the requested ID are both
      // reported as a missing section rate.
      if (sectionRate == null || sectionRate.RateId != fixRateID)
      {
        ExceptionManager.Throw(new ApplicationException(
                 string.Format(CultureInfo.CurrentCulture,
                 ModelsImpl.MissingSectionRateByRate,
                 fixRateID, this.KeywordName)));
      }
      sectionRate.FixRate = fixRate;
    }
  }

  /// <summary>
  /// Keyword Class for Flag
  /// </summary>
  [KeywordAttribute("Flag")]
  [KeywordAttribute("flag")]
  public class FlagKeyword : GSDKeyword
  {
    /// <summary>
    /// Flag number from the first parameter, kept without its sign.
    /// </summary>
    private int flagID;
    private int observationID;
    private bool flagOn = true;

    public FlagKeyword()
    {
      KeywordName = "Flag";
    }

    public override void Process(Parser parser, string parameters)
    {
      base.Process(parser, parameters);
      string[] splitParams = parameters.Split(' ');
      ArrayList strParamsArray =
        Utility.ArrayTakeOutSpaces(splitParams);
      flagID = Convert.ToInt32(strParamsArray[0],
                               CultureInfo.InvariantCulture.NumberFormat);
      // The sign of the first token is the on/off switch: "-3 12" turns flag 3 off for observation
      // 12, and 0 also counts as off.
      flagOn = (flagID > 0);
      flagID = Math.Abs(flagID);
      observationID = Convert.ToInt32(strParamsArray[1],
                                      CultureInfo.InvariantCulture.NumberFormat);
      // Keeps the shared PointFlagKeyword.FlagId above every flag number parsed here: with FlagId
      // 3 and flag 3 it becomes 4, and with FlagId 9 it stays 9.
      if (PointFlagKeyword.FlagId <= flagID)
      {
        PointFlagKeyword.FlagId = flagID + 1;
      }
    }


    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // The flag is added to the processing season whether it is on or off, with unspecified shape
      // and feature types; only the flag layer map depends on the switch.
      RallaRia.EIC.Models.GSx.Import.Flag flag =
      reader.ProcSeason.AddFlag(flagID, observationID, RallaRia.EIC.Models.GSx.Import.ShapeType.Unspecified,
                                RallaRia.EIC.Models.GSx.Import.FeatureType.Unspecified);
      if (flagOn)
      {
        reader.FlagLayerMap.AddFlagLayer(flag);
      }
      else
      {
        // Removal uses the FlagNumber of the flag that AddFlag returned.
        reader.FlagLayerMap.RemoveFlagLayer(flag.FlagNumber);
      }

    }
  }
  /// <summary>
  /// Keyword Class for GPSTime
  /// </summary>
  [KeywordAttribute("gpstime")]
  [KeywordAttribute("GPSTime")]
  public class GPSTimeKeyword : KeywordIntValue
  {
    public GPSTimeKeyword()
    {
      KeywordName = "GPSTime";
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        // Only checks the reader; the parsed value is not stored.
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
    }
  }

  /// <summary>
  /// Keyword Class for Humidity
  /// </summary>
  [KeywordAttribute("Humidity")]
  [KeywordAttribute("humidity")]
  public class HumidityKeyword : KeywordVariableNumberValue
  {
    /// <summary>
    /// Unit looked up under "prcnt" once per keyword instance, when the instance is created.
    /// </summary>
    private UnitOfMeasure unitOfMeasure
      = UnitSystemManager.Instance.UnitOfMeasures["prcnt"];

    public HumidityKeyword()
    {
      KeywordName = "Humidity";
    }

    /// <summary>
    /// Gives the base class the unit in which the parsed value is read.
    /// </summary>
    protected override UnitOfMeasure SourceUnitOfMeasure
    {
      get
      {
        return unitOfMeasure;
      }
    }

    /// <summary>
    /// Gives the base class the relative humidity representation for the value.
    /// </summary>
    protected override VariableRepresentation Representation
    {
      get
      {
        return RepresentationInstanceList.vrRelativeHumidity;
      }
    }

    public override void Store(GSDReader reader)
    {
      if (reader == null)
      {
        ExceptionManager.Throw(new ArgumentNullException("reader"));
      }
      // Value, produced by the KeywordVariableNumberValue base, is stored as the reader's
      // humidity.
      reader.InfrequentlyChangingDataMap.SetHumidity(Value);
    }
  }
}

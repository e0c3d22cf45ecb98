// Stand-in of the FODM host, for running the plug-in without the host: the host's enums.
// Host versions spell the same member in several ways; spellings that name one thing share a value.
namespace TorraNor.COM.FODM
{
  public enum FODM_DomainTypes
  {
    fodmDomainTypeClient = 1, fomdtCustomer = 1,
    fodmDomainTypeFarm = 2, fomdtGrower = 2, DOMAIN_FARM = 2, dtParent = 2,
    fodmDomainTypeField = 3, fomdtField = 3, DOMAIN_FIELD = 3, dtChild = 3, FODM_FieldBoundaryDomain = 3
  }

  /// <summary>Each type reports min..max progress; the completion (percent) type is the one a
  /// progress bar follows.</summary>
  public enum FODM_ProgressTypes
  {
    afod_ImportProgress = 0, FODM_PROGRESS_NORMAL = 0,
    fodmProgressTypePercent = 1, FODM_CompletionProgress = 1
  }

  public enum FODM_ColumnAlignments
  {
    af_ColumnAlignmentLeft = 0, FODM_COL_ALIGNMENT_LEFT = 0,
    af_ColumnAlignmentRight = 1
  }

  public enum FODM_MappableStates
  {
    mbsValidCoverage = 0, mbsInvalid = 1, mbsNoCoverage = 2,
    MAP_STATE_SPREADING = 3, MAP_STATE_GUIDANCE = 4, MAP_STATE_DATA_INCONSISTENCY = 5, MAP_STATE_OUTLIER = 6
  }

  /// <summary>Crop varieties are added as PRODUCT_TYPE_CROP (as-applied) and as
  /// fodmProductTypeSeed (setup): one type.</summary>
  public enum FODM_ProductTypes
  {
    PRODUCT_TYPE_CHEMICAL = 1, fodmProductTypeChemial = 1,
    PRODUCT_TYPE_FERTILIZER = 2, fodmProductTypeFertilizer = 2,
    PRODUCT_TYPE_MIX = 3,
    PRODUCT_TYPE_CROP = 4, fodmProductTypeSeed = 4,
    ptComm = 5, fodmProductTypeCommodity = 5
  }

  public enum FODM_ProductForms
  {
    PRODUCT_FORM_NONE = 0, fodmProductFormNoData = 0,
    PRODUCT_FORM_LIQUID = 1, fodmProductFormLiquid = 1,
    PRODUCT_FORM_SOLID = 2, fodmProductFormSolid = 2,
    PRODUCT_FORM_CROP = 3, pfLoose = 4, fodmProductFormOil = 5
  }

  public enum FODM_SourceModes
  {
    FODM_SOURCE_ACTUAL = 0, FODM_SOURCE_CONSTANT = 1, FODM_SOURCE_SENSORED = 2, smAbsolute = 3
  }

  /// <summary>The as-applied reader passes 1 where the yield reader passes stTimeMappable.</summary>
  public enum FODM_StateTypes
  {
    stTimeMappable = 1
  }

  public enum FODM_SummaryContents
  {
    SUM_AllData = 0
  }

  public enum FODM_PublishMasks
  {
    afod_PublishAll = -1
  }

  public enum FODM_PublishFlags
  {
  }

  public enum FODM_RxTypes
  {
  }
}

namespace TorraNor.COM.UOM
{
  /// <summary>Units; "no unit" and the pound have two spellings each. umsINCHES is the stand-in's
  /// own (the inch that DeereUOMToTorraNorUOM("in") gives).</summary>
  public enum MPS_UOM_Units
  {
    MPS_UOM_NONE = 0, MPS_UOM_NoUnit = 0, umsONE = 0,
    MPS_UOM_Pound = 1, MPS_UOM_Pound_1 = 1,
    MPS_UOM_TON, MPS_UOM_Gallon_1, MPS_UOM_Acre_1, MPS_UOM_Percent_1, MPS_UOM_KERNEL, MPS_UOM_PT,
    MPS_UOM_SPECIAL_1, MPS_UOM_SPECIAL_2, MPS_UOM_SPECIAL_3, MPS_UOM_SPECIAL_5, MPS_UOM_SPECIAL_8,
    umsMETERS, umsELEVATIONINMETERS, umsCENTIMETERS, umsFEET, umsINCHES,
    umsFEETPERSECOND, umsPOUNDSPERSECOND, umsBUSHELS, umsPOUNDSPERBUSHEL, umsMOISTUREINPERCENT
  }

  public enum MPS_UOM_Domains
  {
    MPS_DOMAIN_NONE = 0,
    /// <summary>A volume or a mass.</summary>
    MPS_DOMAIN_VolMass = 1
  }
}

namespace RallaRia.EIC.ModelsImpl.RCD
{

  using System;
  using System.IO;
  using System.Xml.Serialization;
  using System.Collections.Generic;
  using RallaRia.EIC.Models;
  using RallaRia.EIC.Models.RCD;
  using RallaRia.EIC.Models.RCD.Spatial;
  using RallaRia.EIC.Models.RCD.Setup;
  using RallaRia.EIC.Models.RCD.Enums;
  using RallaRia.EIC.Tools.UI.Converters;
  using RallaRia.UnitSystem;
  using RallaRia.EIC.SpatialTools.ImportExport.RCD;
  using RallaRia.GISGeneral.Interfaces;

  /// <remarks/>
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:SpatialCatalog:FieldFlags")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
  public class SpatialCatalogSpatialItemsFlagSessionLayer : SpatialItem, IFlagSessionLayer
  {
    //--------Class fields ---------------------------------
    private System.Guid _fieldID;
    private RallaRia.GISGeneral.Interfaces.ISpatialValueNumber _width;
    private RallaRia.EIC.Models.RCD.Setup.IFlag _namedFlagType;

    //--------Serialized fields ----------------------------
    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string eridFlagTypeRef;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string session;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public SpatialCatalogSpatialItemsFlagSessionLayerFlagMode flagMode;

    /// <remarks/>
    [System.Xml.Serialization.XmlAttributeAttribute()]
    public string widthDataPlaneID;

    //--------Constructors ---------------------------------
    /// <remarks/>
    public SpatialCatalogSpatialItemsFlagSessionLayer()
    {
    }

    public SpatialCatalogSpatialItemsFlagSessionLayer(string cardPath, Guid id, Guid hostID, Guid fieldID, IMBR mbr)
      : base(cardPath, id, hostID, string.Empty, mbr)
    {
      FileName = MakeFileName(ID);
      _fieldID = fieldID;
    }

    //--------Set/get --------------------------------------
    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DisplayName("Named Flag")]
    public IFlag NamedFlag
    {
        get { return _namedFlagType; }
        set
        {
            ModelUtil.AssertNotNull(value, "Named Flag Type");
            _namedFlagType = value;
            eridFlagTypeRef = ModelUtil.ToString(_namedFlagType.ID);
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public System.Guid Session
    {
        get { return (string.IsNullOrEmpty(session)) ? System.Guid.Empty : new System.Guid(session); }
        set
        {
            session = ModelUtil.ToString(value);
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Flag Type")]
    public FlagType FlagType
    {
        get { return ToModelType(flagMode); }
        set
        {
            switch (value)
            {
              case FlagType.DWV:
                flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.point;
                break;
              case FlagType.Line:
                flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.line;
                break;
              case FlagType.Area:
                flagMode = SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.area;
                break;
              default:
                throw new NotSupportedException();
            }
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.DisplayName("Width Data Plane ID")]
    public string WidthDataPlaneID
    {
        get{return widthDataPlaneID;}
        set
        {
            widthDataPlaneID = value;
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    public ISpatialValueNumber Width
    {
        get { return _width; }
        set
        {
            ModelUtil.AssertNotNull(value, "Width");
            _width = value;
            SignalChange();
        }
    }

    /// <remarks/>
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [System.ComponentModel.TypeConverter(typeof(ExpandableObjectWithoutDisplayConverter))]
    [System.ComponentModel.DisplayName("Shape Layer")]
    public RallaRia.GISGeneral.Interfaces.ISpatialShapeLayer ShapeLayer
    {
        get { return SpatialLayer as ISpatialShapeLayer; }
        set
        {
            ModelUtil.AssertNotNull(value, "ShapeLayer");
            SpatialLayer = value;
        }
    }

    /// <summary>
    /// Import ISpatialLayer object from a file.
    /// </summary>
    public override void ImportSpatialLayer()
    {
        DataPlaneDefinition[] dataPlanes = null;
        ISpatialValueDouble area = null;
        string spatialFilePath = GetSpatialFilePath();
        string path = spatialFilePath + ShapeFileExtension;
        if (!IsValidSpatialFile(path))
        {
            return;
        }

        if ((FlagType == FlagType.Area) && !string.IsNullOrEmpty(widthDataPlaneID))
        {
            dataPlanes = new DataPlaneDefinition[] { 
              new DataPlaneDefinitionNumber(
                widthDataPlaneID, 
                UnitSystemManager.Instance.UnitOfMeasures["m"], 
                UnitSystemManager.Instance.UnitOfMeasures["m"])
            };
        }

        if ((FlagType == FlagType.Line) || (FlagType == FlagType.Area))
        {
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(spatialFilePath, dataPlanes, SpatialShapeLayerType.Area, false, out area);
            if ((dataPlanes != null) && (dataPlanes.Length > 0) && (FlagType == FlagType.Area))
            {
                _width = dataPlanes[0].SpatialValue as ISpatialValueNumber;
            }
        }
        else
        {
            ShapeLayer = RCDSpatialLayerImporter.ImportShapeLayer(
                spatialFilePath, dataPlanes, SpatialShapeLayerType.Path, true, out area);
        }
    }

    /// <summary>
    /// Export the shape layer to disk.
    /// </summary>
    public override void ExportSpatialLayer()
    {
        DataPlaneDefinition[] dataPlanes = null;
        ISpatialValueDouble area = null;
        if ((FlagType == FlagType.Line) || (FlagType == FlagType.Area))
        {
            if (!string.IsNullOrEmpty(widthDataPlaneID) && (_width != null) && (FlagType == FlagType.Area))
            {
                dataPlanes = new DataPlaneDefinition[1];
                DataPlaneDefinitionNumber number = new DataPlaneDefinitionNumber(widthDataPlaneID, UnitSystemManager.Instance.UnitOfMeasures["m"], UnitSystemManager.Instance.UnitOfMeasures["m"]);
                number.SpatialValue = this._width;
                dataPlanes[0] = number;
            }
            RCDSpatialLayerExporter.ExportShapeLayer(
                GetSpatialFilePath(), ShapeLayer, dataPlanes, 
                  SpatialShapeLayerType.Area, false, out area);
        }
        else if (FlagType == FlagType.DWV)
        {
            RCDSpatialLayerExporter.ExportShapeAsPoints(GetSpatialFilePath(), ShapeLayer, out area, dataPlanes, LayerExportMethod.FilledWithProtocolIfMissing);
        }
    }

    /// <summary>
    /// Get the list of files associated with this layer.
    /// </summary>
    /// <returns>
    /// </returns>
    public override FileInfo[] GetAssociatedFiles()
    {
        if (this.FlagType == FlagType.Area)
        {
            return base.GetAssociatedFiles();
        }
        else
        {
          FileInfo[] retVal = new FileInfo[1];
          retVal[0] = base.GetAssociatedFiles()[1];
          return retVal;
        }
    }

    //--------Methods---------------------------------------
    /// <summary>
    /// Set this object reference to part of the heirarchy.
    /// </summary>
    /// <param name="stream">The stream object that contains this entity.</param>
    /// <param name="setup">Collection of setup data that contains the setup references.</param>
    public void SetReferences(IFieldFlagStream stream, SetupType setup)
    {
        base.SetReferences(stream);
        if (stream.Field != null)
        {
            _fieldID = stream.Field.ID;
        }

        foreach (IFlag test in setup.Flags)
          if (test.ID == new System.Guid(eridFlagTypeRef))
          {
              _namedFlagType = test;
              break;
          }
    }

    /// <summary>
    /// Check object references for errors.
    /// </summary>
    /// <param name="errors">Any error messages returned by reference call.</param>
    /// <returns>False if dangloeing object reference was found.</returns>
    public override bool ValidateReferences(ICollection<string> errors)
    {
        if (!base.ValidateReferences(errors))
        {
            return false;
        }
        else if (_fieldID == System.Guid.Empty)
        {
            errors.Add(ModelUtil.FormatError(ID.ToString(), "IFlagSessionLayer", "Missing field."));
            return false;
        }
        else if (_namedFlagType == null)
        {
            errors.Add(ModelUtil.FormatError(ID.ToString(), "IFlagSessionLayer", string.Format(ModelsImpl.ParamIsNullErrorFmt, "NamedFlag")));
            return false;
        }
        else if (ShapeLayer == null)
        {
            errors.Add(ModelUtil.FormatError(ID.ToString(), "IFlagSessionLayer", string.Format(ModelsImpl.ParamIsNullErrorFmt, "ShapeLayer")));
            return false;
        }
        return true;
    }

      internal static void Set(SpatialCatalogSpatialItemsFlagSessionLayer toSet, SpatialCatalogSpatialItemsFlagSessionLayer toCopy)
    {
        SpatialItem.Set(toSet, toCopy);
        toSet._fieldID = toCopy._fieldID;
        toSet._namedFlagType = toCopy._namedFlagType;
        toSet._width = toCopy._width;

        //--- Set properties
        toSet.eridFlagTypeRef = toCopy.eridFlagTypeRef;
        toSet.session = toCopy.session;
        toSet.flagMode = toCopy.flagMode;
        toSet.widthDataPlaneID = toCopy.widthDataPlaneID;
    }

    internal static SpatialCatalogSpatialItemsFlagSessionLayer ToModel(IFlagSessionLayer from)
    {
        SpatialCatalogSpatialItemsFlagSessionLayer retVal = new SpatialCatalogSpatialItemsFlagSessionLayer();
        SpatialCatalogSpatialItemsFlagSessionLayer.Set(retVal, (SpatialCatalogSpatialItemsFlagSessionLayer)from);
        return retVal;
    }

    private static string MakeFileName(Guid id)
    {
        return "Flag" + ModelUtil.ToString(id, true);
    }

    protected override string GetSpatialFilePath()
    {
        return Path.Combine(CardPath, Path.Combine(ModelUtil.ToString(_fieldID, true), base.FileName));
    }

    private static FlagType ToModelType(SpatialCatalogSpatialItemsFlagSessionLayerFlagMode from)
    {
      switch (from)
      {
        case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.point:
          return FlagType.DWV;
        case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.line:
          return FlagType.Line;
        case SpatialCatalogSpatialItemsFlagSessionLayerFlagMode.area:
          return FlagType.Area;
      }

        throw new NotSupportedException(@from.ToString());
    }

      internal void Validate()
      {
          ISpatialShapeLayer shapeLayer = ShapeLayer;
          if (shapeLayer == null)
          {
              return;
          }

          bool valid = false;
          shapeLayer.ResetShapeCursor();
          while (shapeLayer.MoveToNextShape())
          {
              IShape shape = shapeLayer.CurrentShape;
              shape.ResetPartCursor();
              while (shape.MoveToNextPart())
              {
                  IPart part = shape.CurrentPart;
                  if (part.Count > 0)
                  {
                      valid = true;
                      break;
                  }
              }
          }

          if (!valid)
          {
              throw new TargetStreamException(
                  ModelsImpl.ShapeLayerWithoutPoints,
                  new InvalidDataException(ModelsImpl.ShapeLayerWithoutPoints));
          }
      }
  }
}

using System;
using System.Collections.Generic;
using System.IO;
using RCDSpatialLayerExporter = RallaRia.EIC.SpatialTools.ImportExport.RCD.RCDSpatialLayerExporter;
using DataPlaneDefinition = RallaRia.EIC.SpatialTools.ImportExport.RCD.DataPlaneDefinition;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.RCD
{
  [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.42")]
  [System.SerializableAttribute()]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
  [TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
  public class SpatialCatalogSpatialItemsVarietyLocatorLayer : SpatialItem, IVarietyLocatorLayer
  {
    private Guid _fieldID;

    [System.Xml.Serialization.XmlElementAttribute("VarietyDataValue")]
    public SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue _VarietyDataValue;

    public SpatialCatalogSpatialItemsVarietyLocatorLayer()
      : base() { }

    public SpatialCatalogSpatialItemsVarietyLocatorLayer(string cardPath, Guid id, Guid hostID, IMBR mbr)
      : base(cardPath, id, hostID, String.Empty, mbr)
    {
      this.FileName = getFileName();
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [TypeConverter(typeof(Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    public IVarietyData Data
    {
      get { return this._VarietyDataValue; }
      set
      {
        ModelUtil.CheckForNull(value, "VarietyData");
        _VarietyDataValue = SpatialCatalogSpatialItemsVarietyLocatorLayerVarietyDataValue.GetCopy(value);
        SignalChange();
      }
    }

    #region  IVarietyLocatorLayer Members
    [System.Xml.Serialization.XmlIgnoreAttribute()]
    public RallaRia.GISGeneral.Interfaces.ISpatialRasterLayer RasterLayer   
    {
      get { return base.SpatialLayer as RallaRia.GISGeneral.Interfaces.ISpatialRasterLayer; }
      set 
      {
        ModelUtil.CheckForNull(value, "RasterLayer");
        base.SpatialLayer = value;
        SignalChange();
      }
    }

    [System.Xml.Serialization.XmlIgnoreAttribute()]
    [Browsable(false)]
    internal Guid FieldID
    {
      get { return _fieldID; }
      set { _fieldID = value; }
    }
    #endregion

    #region  ISpatialObject Members

    public override void ImportSpatialLayer()
    {
      throw new NotSupportedException();
    }

    public override void ExportSpatialLayer()
    {
      DataPlaneDefinition[] planes = new DataPlaneDefinition[] 
        { 
          DataPlaneDefinition.CreateDataPlane(_VarietyDataValue.SpatialValue, 
          _VarietyDataValue.DataPlaneID) 
        };
      RCDSpatialLayerExporter.ExportRasterLayer(GetSpatialFilePath(), this.RasterLayer, planes);
    }

    public override void SetReferences()
    {
      throw new NotSupportedException();
    }

    public override bool ValidateReferences(ICollection<string> errors)
    {
      if (!base.ValidateReferences(errors))
        return false;

      if (RasterLayer == null)
      {
        errors.Add(ModelUtil.GetIDPrefix(this.ID.ToString(), "IVarietyLocatorLayer",
          string.Format(ModelsImpl.ParamIsNullErrorFmt, "RasterLayer")));
        return false;
      }
      if (Data == null)
      {
        errors.Add(ModelUtil.GetIDPrefix(this.ID.ToString(), "IVarietyLocatorLayer",
          string.Format(ModelsImpl.ParamIsNullErrorFmt, "Data")));
        return false;
      }
      if (!this._VarietyDataValue.ValidateReferences(errors))
        return false;

      return true;
    }

    #endregion

    #region Helper methods

    protected override string GetSpatialFilePath()
    {
      return Path.Combine(CardPath, Path.Combine(ModelUtil.CreateIDFolderNameFromGUID(_fieldID, true), FileName));
    }

    internal static void Set(SpatialCatalogSpatialItemsVarietyLocatorLayer tgt,
      SpatialCatalogSpatialItemsVarietyLocatorLayer src)
    {
      // Copy base class members
      SpatialItem.Set(tgt, src);

      // Copy this class's members
      tgt._fieldID = src._fieldID;
      tgt._VarietyDataValue = src._VarietyDataValue;
    }

    internal static SpatialCatalogSpatialItemsVarietyLocatorLayer Create(IVarietyLocatorLayer src)
    {
      SpatialCatalogSpatialItemsVarietyLocatorLayer c = new SpatialCatalogSpatialItemsVarietyLocatorLayer();
      SpatialCatalogSpatialItemsVarietyLocatorLayer.Set(c, (SpatialCatalogSpatialItemsVarietyLocatorLayer)src);
      return c;
    }

    private string getFileName()
    {
      return string.Format("VarietyLocator{0}",
        ModelUtil.CreateIDFolderNameFromGUID(this.ID, true));
    }
    #endregion
  }

}

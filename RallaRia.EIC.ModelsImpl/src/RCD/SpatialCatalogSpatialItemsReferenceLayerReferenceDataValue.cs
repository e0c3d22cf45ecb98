using System;
using System.Xml.Serialization;
using System.CodeDom.Compiler;
using System.ComponentModel;
using RallaRia.EIC.Models.RCD.Spatial;

namespace RallaRia.EIC.ModelsImpl.RCD
{
  [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:SpatialCatalog:Field")]
  [GeneratedCode("xsd", "2.0.50727.42")]
  [Serializable]
  [DesignerCategory("code")]
  public class SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue : SpatialItemDataPlane, IReferenceData
  {
    public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue()
    {}

    public SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue(string planeID) : base(planeID)
    {}

    internal static void Set(SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue toSet, SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue toCopy)
    {
      SpatialItemDataPlane.Set(toSet, toCopy);
    }

    internal static SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue Create(IReferenceData toCopy)
    {
      var retVal = new SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue();
      Set(retVal, (SpatialCatalogSpatialItemsReferenceLayerReferenceDataValue)toCopy);
      return retVal;
    }
  }
}

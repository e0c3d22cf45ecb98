using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Xml.Serialization;

namespace RallaRia.EIC.ModelsImpl.RCD
{
    /// <remarks/>
    [GeneratedCode("xsd", "2.0.50727.42")]
    [Serializable()]
    [DesignerCategory("code")]
    [TypeConverterAttribute(
      typeof(RallaRia.EIC.Tools.UI.Converters.ExpandableObjectWithoutDisplayConverter))]
    [XmlType(Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    public abstract class FertilizerType : ProductType
    {
        /// <remarks/>
        [XmlAttributeAttribute()]
        public string fertilizerTypeRef;

        protected FertilizerType()
        {
        }

        protected FertilizerType(Guid id, Guid hostID, Models.RCD.Setup.IProductType prodType)
            : base(id, hostID, prodType)
        {
        }

        protected static void Set(FertilizerType toSet, FertilizerType toCopy)
        {
            ProductType.Set(toSet, toCopy);

            toSet.fertilizerTypeRef = toCopy.fertilizerTypeRef;
        }
    }
}

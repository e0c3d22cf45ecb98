namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    /// <summary>
    /// A contiguous range of rows for a product use product info entity
    /// </summary>
    /// <remarks>We can't apply the Serializable or XmlType attribute to the interface itself, 
    /// so we define a concrete object to be the bearer of these attributes. (People have suggested
    /// that we place the Serializable attribute on the interface, and that will propagate down
    /// to the implementations, but that only achieves this for binary serialization and not 
    /// XML serialization).</remarks>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "2.0.50727.3038"), System.SerializableAttribute(), System.ComponentModel.DesignerCategoryAttribute("code"), System.Xml.Serialization.XmlTypeAttribute(AnonymousType=true, Namespace="urn:schemas-rallaria-com:RCD:Setup"), System.ComponentModel.TypeConverterAttribute(typeof(ExpandableObjectWithoutDisplayConverter))]
    public class OperationTypeProductUseProductInfoRowRange : RallaRia.EIC.Models.RCD.Setup.IOperationRowRange
    {

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort start;

        [System.Xml.Serialization.XmlAttributeAttribute()]
        public ushort end;

        public OperationTypeProductUseProductInfoRowRange()
        {
        }

        public OperationTypeProductUseProductInfoRowRange(int rowStartIndex, int rowEndIndex)
        {
            RowStartIndex = rowStartIndex;
            RowEndIndex = rowEndIndex;
        }

        [System.Xml.Serialization.XmlIgnore]
        public int RowStartIndex
        {
            get
            {
                return start;
            }
            set
            {
                VerifyIndex(value, "RowStartIndex");
                start = (ushort)value;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public int RowEndIndex
        {
            get
            {
                return end;
            }
            set
            {
                VerifyIndex(value, "RowEndIndex");
                end = (ushort)value;
            }
        }

        /// <summary>
        /// Validates range
        /// </summary>
        private static void VerifyIndex(int index, string paramName)
        {
            if (index < 0 || index > ushort.MaxValue)
            {
                throw new System.ArgumentOutOfRangeException(paramName);
            }
        }

        internal static OperationTypeProductUseProductInfoRowRange Create(RallaRia.EIC.Models.RCD.Setup.IOperationRowRange entity)
        {
            OperationTypeProductUseProductInfoRowRange newEntity = (OperationTypeProductUseProductInfoRowRange)((OperationTypeProductUseProductInfoRowRange)entity).MemberwiseClone();
            return newEntity;
        }
    }
}

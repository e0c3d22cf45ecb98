namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// A unit of measure of a unit type representation in the unit system file.
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:UnitSystem")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class UnitSystemUnitTypeUnitTypeRepresentationUnitOfMeasure
    {
        [XmlAttribute]
        public string domainID;
    }
}

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Displays.Common
{
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Xml.Serialization;

    /// <summary>
    /// The connection offset value of a machine's connection distance (a variable representation value).
    /// </summary>
    [Serializable]
    [DesignerCategory("code")]
    [XmlType(AnonymousType = true, Namespace = "urn:schemas-rallaria-com:RCD:Setup")]
    [GeneratedCode("xsd", "2.0.50727.42")]
    public class MachineOffsetsConnectionDistanceVrNonSteeringAxleToConnectionOffset : VariableRepresentationValueType
    {
    }
}

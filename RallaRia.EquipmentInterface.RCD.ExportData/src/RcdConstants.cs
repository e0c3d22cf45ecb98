using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Constants shared by the RCD setup classes.
    /// </summary>
    public sealed class RcdConstants
    {
        /// <summary>
        /// Namespace of the elements of a setup file.
        /// </summary>
        public const string SetupXmlNamespace = RcdSerialize.SetupNamespace;

        private RcdConstants() { }
    }
}

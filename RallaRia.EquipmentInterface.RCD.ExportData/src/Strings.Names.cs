/*
 * Collects the XML names and the namespace of the setup file as compile-time constants, so readers
 * can use them as switch labels. Names shared across the file sit directly on the partial class
 * Strings. The nested Setup and Representation classes group names by namespace and mark elements
 * with E_ and attributes with A_.
 */
namespace RallaRia.EquipmentInterface.RCD.ExportData
{
    /// <summary>
    /// Element and attribute names and namespace URIs of the setup file. They are constants,
    /// not resources, because the readers switch on them.
    /// </summary>
    internal partial class Strings
    {
        /// <summary>
        /// Four constants carry the same URI. The other three are defined from this one, so they
        /// cannot drift apart.
        /// </summary>
        internal const string RCDNamespace = "urn:schemas-rallaria-com:RCD:Setup";
        internal const string SetupURI = RCDNamespace;
        internal const string SetupNamespaceUri = RCDNamespace;
        internal const string URN_RCD_Setup = RCDNamespace;

        /// <summary>
        /// XML names are case-sensitive, and several values here start in lower case even when the
        /// constant's name does not (chemicalTypeRef, restrictedUse). A value must match the file
        /// exactly.
        /// </summary>
        internal const string ChemicalType = "ChemicalType";
        internal const string ChemicalTypeRef = "chemicalTypeRef";
        internal const string DefaultLot = "DefaultLot";
        /// <summary>
        /// Erid and erid are distinct identifiers in C# but hold the same string, so either can be
        /// used to match the attribute.
        /// </summary>
        internal const string Erid = "erid";
        internal const string erid = "erid";
        internal const string eridRef = "eridRef";
        internal const string FunctionDefinition = "FunctionDefinition";
        internal const string Id = "Id";
        internal const string MachineAutomationSettings = "MachineAutomationSettings";
        internal const string MachineDefinition = "MachineDefinition";
        internal const string MachineSettings = "MachineSettings";
        /// <summary>
        /// This value is the same as Setup.E_OperationalValue, so both constants match the same
        /// element.
        /// </summary>
        internal const string OperationalValue = "OperationalValue";
        internal const string ProductMix = "ProductMix";
        internal const string ProductRef = "ProductRef";
        internal const string ProductUse = "ProductUse";
        internal const string refAttributeID = "refAttributeID";
        internal const string RestrictedUse = "restrictedUse";
        internal const string SeedWeight = "SeedWeight";
        internal const string Sequence = "Sequence";
        internal const string TrackSpacing = "TrackSpacing";
        /// <summary>
        /// Both offset attribute names start with a lower-case "vr" in the file.
        /// </summary>
        internal const string VrInlineOffset = "vrInlineOffset";
        internal const string VrLateralOffset = "vrLateralOffset";
        internal const string dtOperationClass = "dtOperationClass";

        /// <summary>
        /// Element (E_) and attribute (A_) names of the setup namespace.
        /// </summary>
        internal sealed class Setup
        {
            internal const string E_Brand = "Brand";
            internal const string E_ImplementDefinition = "ImplementDefinition";
            internal const string E_ImplementModel = "ImplementModel";
            internal const string E_OperationalValue = "OperationalValue";
            internal const string E_UserDefinedTypeInstanceRef = "UserDefinedTypeInstanceRef";
            /// <summary>
            /// This value is the same as the top-level eridRef constant.
            /// </summary>
            internal const string A_eridRef = "eridRef";
            internal const string A_implementModelId = "implementModelId";
            internal const string A_implementTypeRef = "implementTypeRef";
            /// <summary>
            /// This value is refID, which differs in case from the top-level refAttributeID.
            /// </summary>
            internal const string A_refID = "refID";
        }

        /// <summary>
        /// Element (E_) and attribute (A_) names of the representation namespace.
        /// </summary>
        internal sealed class Representation
        {
            internal const string E_VariableRepresentationValue = "VariableRepresentationValue";
            internal const string E_DefinedTypeRepresentationValue = "DefinedTypeRepresentationValue";
            internal const string A_value = "value";
            internal const string A_sourceUOM = "sourceUOM";
            internal const string A_variableRepresentation = "variableRepresentation";
            internal const string A_definedTypeRepresentation = "definedTypeRepresentation";
        }
    }
}

namespace RallaRia.EIC.Models.RCD.Setup
{
    /// <summary>
    /// A machine of the setup, with its type, definition and model.
    /// </summary>
    public interface IMachine : IEquipment<IMachineType, IMachineDefinition, IMachineModel>
    {
    }
}

using RallaRia.EIC.Models.RCD.Setup;

namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    public interface ITransportUserDefinedLocation
    {
        // Representation Spec seems to indicate that this is actually one of:
        //   "Field"
        //   "LoadDestination"
        //   "User Defined Location"        
        bool IsField { get; }
        /// <summary>
        /// Check the matching Is flag before reading each location member.
        /// </summary>
        IField Field { get; }

        bool IsLoadDestination { get; }
        IUserDefinedTypeInstance LoadDestination { get; }
     
        bool IsCustomLocation { get; }
        string CustomLocation { get; }
    }
}

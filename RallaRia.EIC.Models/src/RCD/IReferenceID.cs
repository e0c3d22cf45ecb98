/*
 * Anything carrying a settable integer reference number called RefID.
 */
namespace RallaRia.EIC.Models.RCD
{
    public interface IReferenceID
    {
        int RefID { get; set; }
    }
}

using System.Linq;

namespace RallaRia.EIC.Models.GSx.Import
{
    /// <summary>
    /// Source of Where the info came from that was added to the card
    /// 
    /// GS3 stores this as an int 
    /// GS4 stores this as string
    /// 
    /// </summary>
    public enum Source
    {
        /// <summary>
        /// The summary says GS3 stores this as an int and GS4 as the member name, so renaming a
        /// member changes the GS4 text.
        /// </summary>
        Field = 0,
        JDmap,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Vehicle = 2
    }
}

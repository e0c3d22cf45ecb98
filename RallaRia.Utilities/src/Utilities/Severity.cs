/*
 * Enumerates seven severity levels, with Error as the zero-valued default.
 */
namespace RallaRia.Utilities
{
    public enum Severity
    {
        Error,
        Warning,
        Informational,
        Other,
        None,
        Critical,
        Fatal
    }
}

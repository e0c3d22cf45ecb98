/*
 * Named size limits, where NoLimit is -1 and means no bound.
 */
namespace RallaRia.EIC.Models.GSx.Common
{
    internal enum Length
    {
        VerySmall = 10,
        Small = 20,
        Medium = 64,
        Long = 256,
        XL = 512,
        XXL = 1024,
        VeryBig = 2048,
        NoLimit = -1
    }
}

/*
 * Names five ways to merge sample values, numbered zero to four.
 */
namespace RallaRia.RepresentationSystem
{
    public enum ValueMergeMode : int
    {
        Minimum = 0,
        Maximum = 1,
        RandomSample = 2,
        Average = 3,
        Total = 4
    }
}

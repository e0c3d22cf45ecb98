/*
 * Separates merging mutually exclusive samples (0) from merging aggregate samples (1).
 */
namespace RallaRia.RepresentationSystem
{
    public enum ValueMergeType : int
    {
        MutuallyExclusiveSamples = 0,
        AggregateSamples = 1
    }
}

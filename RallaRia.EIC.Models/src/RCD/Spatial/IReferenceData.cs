namespace RallaRia.EIC.Models.RCD.Spatial
{
    /// <summary>
    /// The data plane of a reference layer (its legend values).
    /// </summary>
    public interface IReferenceData : ISpatialDataPlane
    {
    }
}

namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Disabled is the zero value and therefore the default.
    /// </summary>
    public enum CropTracer
    {
        Disabled,
        Enabled
    }
}

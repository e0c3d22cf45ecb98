namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Disabled is the zero value and therefore the default.
    /// </summary>
    public enum CropTracer
    {
        Disabled,
        Enabled,
        // Tracer modes the card writer is given; None is the same value as Disabled.
        None = Disabled,
        SpatialAdvanced = 2
    }
}

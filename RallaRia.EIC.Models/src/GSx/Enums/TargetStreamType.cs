namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Numeric values are fixed; appending new members is safer than inserting them.
    /// </summary>
    public enum TargetStreamType
    {
        GreenstarBoundary = 0,
        GreenstarFieldDoc = 1,
        GreenstarGuidance = 2,
        GreenstarYield = 3,
        OriginalGreenstar = 4,
        OriginalGreenstarPrescription = 5,
        OriginalGreenStarVarietyLocator = 6,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        GSB = GreenstarBoundary,
        GSD = GreenstarFieldDoc,
        GSxGuidanceModel = GreenstarGuidance,
        GSYv21Stream = GreenstarYield,
        Gss = OriginalGreenstar,
        GSP = OriginalGreenstarPrescription,
        GSxVarietyLocatorModel = OriginalGreenStarVarietyLocator
    }
}

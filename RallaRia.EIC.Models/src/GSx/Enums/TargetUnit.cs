namespace RallaRia.EIC.Models.GSx.Enums
{
    /// <summary>
    /// Allowed targetting units (for prescription rates according to the target stream parameter record).
    /// </summary>
    /// <remarks>
    /// This is only used for the OriginalGreenstarPrescription type GSx target stream (as result format)
    /// </remarks>
    public enum TargetUnit
    {
        /*No TargetUnitTag - United Kingdom acres*/ 
        SeedsPerAcre = 10,

        /*TargetUnitTag : 4 - United States acres*/
        SeedsPerHectare = 11,

        /*TargetUnitTag : 1, */
        PoundsPerAcre = 12,

        /*TargetUnitTag : 2 */
        EnglishTonsPerAcre = 13,

        /*TargetUnitTag : 3 */
        KilogramsPerHectare = 14,

        /*TargetUnitTag : 5 */
        OuncesPerAcre = 15,

        /*TargetUnitTag : 6 */
        PintsPerAcre = 16,

        /*TargetUnitTag : 7 */
        QuartsPerAcre = 17,

        /*TargetUnitTag : 8 */
        GallonsPerAcre = 18,

        /*TargetUnitTag : 9 */
        OuncesPer1000SquareFeet = 19,

        /*TargetUnitTag : 10 *//*Warning on mapping to pwcs rate unit, dependson crop (especially for liquids*/
        BushelsPerAcre = 20,

        /*TargetUnitTag : 11 ??? */
        MillilitersPerHectare = 21,

        /*No tag conversion*/
        LitersPerHectare = 22,

        /*TargetUnitTag : 12 */
        MetricTonsPerHectare = 23,

        /*TargetUnitTag : 13 */
        SeedPerSquareMeter = 24,

        /*TargetUnitTag : 14 */
        DryOuncesPerAcre = 25,

        /*TargetUnitTag : 15 */
        GramsPerHectare = 26,

        /*TargetUnitTag : 16 ???*/
        Bags = 27,

        /*TargetUnitTag : 17 */
        Percentage = 28, 

        /*No legacy tag conversion*/
        BushelsPerHectare = 29,

        /*No legacy tag conversion*/
        BarrelsPerAcre = 30,

        /*No legacy tag conversion*/
        BarrelsPerHectare = 31,

        /*No legacy tag conversion*/
        SacksPerAcre = 32,

        /*No legacy tag conversion*/
        SacksPerHectare = 33,

        /*No legacy tag conversion*/
        HundredWeightPerAcre = 34,

        /*No legacy tag conversion*/
        HundredWeightPerHectare = 35,

        /*No legacy tag conversion*/
        PoundsPerHectare = 36,

        /*No legacy tag conversion*/
        KilogramsPerAcre = 37,

        /*No legacy tag conversion*/
        MetricTonsPerAcre = 38,

        /*No legacy tag conversion*/
        TonsPerHectare = 39,

        /*No legacy tag conversion*/
        BalesPerAcre = 40,

        /*No legacy tag conversion*/
        BalesPerHectare = 41,

        /*No legacy tag conversion*/
        LitersPerHour = 42,

        /*No legacy tag conversion*/
        LitersPerMetricTonne = 43,

        /*No legacy tag conversion*/
        Millimeter = 44,
        // Names used by the GSx readers and writers of 011 (several are other names of the members above).
        Default = 0,
        lPerHa = LitersPerHectare,
        pMassPerA = PoundsPerAcre,
        pVolPerA = GallonsPerAcre
    }
}

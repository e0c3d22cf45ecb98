namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP
{
    /// <summary>
    /// Whether a card holds data for several clients or for one.
    /// </summary>
    public enum CardFormat
    {
        MultiClient,
        SingleClient,
        // The card layout with a CL<client> folder for each client (as MultiClient).
        JDCompliant = MultiClient
    }
}

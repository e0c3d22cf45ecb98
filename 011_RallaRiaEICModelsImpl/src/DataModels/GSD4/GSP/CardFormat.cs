namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSP
{
    /// <summary>
    /// Whether a card holds data for several clients or for one.
    /// </summary>
    public enum CardFormat
    {
        MultiClient,
        SingleClient
    }
}

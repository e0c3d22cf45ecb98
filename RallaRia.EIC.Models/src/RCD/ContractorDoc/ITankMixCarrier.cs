namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    /// <summary>
    /// The carrier used by a tank mix.
    /// </summary>
    public interface ITankMixCarrier : IProductAmountUse
    {
    }
}

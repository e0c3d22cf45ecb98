namespace RallaRia.EIC.Models.RCD.ContractorDoc
{
    /// <summary>
    /// One component used by a tank mix.
    /// </summary>
    public interface ITankMixComponent : IProductAmountUse
    {
    }
}

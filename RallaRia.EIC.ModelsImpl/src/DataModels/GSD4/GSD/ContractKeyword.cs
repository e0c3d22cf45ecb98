namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;

    /// <summary>
    /// Represents the Contract keyword.
    /// </summary>
    /// <example>
    /// Contract contract_ID
    /// This defines the contract to which the load was assigned at the time of harvest. 
    /// </example>
    [Keyword("contract")]
    [Keyword("Contract")]
    public class ContractKeyword : KeywordIntValue
    {
        #region Constructors.
        /// <summary>
        /// Initializes a new instance of the ContractKeyword class.
        /// </summary>
        public ContractKeyword()
        {
            this.KeywordName = "Contract";
        }

        #endregion

        #region Methods.

        /// <summary>
        /// Stores Contract data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing Contract data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            // Store assumes the active task region's load is a HarvestLoad. The cast throws for
            // any other load type.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            ((HarvestLoad)reader.ActiveTaskRegion.Load).Contract = this.Value;
        }
        #endregion
    }
}

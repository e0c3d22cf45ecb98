namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the Density keyword.
    /// </summary>
    [Keyword("density")]
    [Keyword("Density")]
    public class DensityKeyword : GSDKeyword
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the DensityKeyword class.
        /// </summary>
        public DensityKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Density";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Stores density data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing density data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            // A Density keyword stores nothing. It only checks the reader argument, so density
            // lines have no effect on the task region.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }
        #endregion
    }
}

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the Diff data keyword.
    /// </summary>
    [Keyword("Diff")]
    [Keyword("diff")]
    public class DiffKeyword : GSDKeyword
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the DiffKeyword class.
        /// </summary>
        public DiffKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Diff";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Stores diff data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing Diff data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            // A Diff keyword stores nothing. It only checks the reader argument, so diff lines
            // have no effect on the task region.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }
        #endregion
    }
}

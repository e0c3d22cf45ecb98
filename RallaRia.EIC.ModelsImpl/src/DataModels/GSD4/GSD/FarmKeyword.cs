namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the Farm keyword.
    /// </summary>
    [Keyword("farm")]
    [Keyword("Farm")]
    public class FarmKeyword : KeywordIntValue
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the FarmKeyword class.
        /// </summary>
        public FarmKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Farm";
        }
        #endregion

        #region Methods.

        /// <summary>
        /// Stores farm data.
        /// </summary>
        /// <param name="reader">Data store to use for storing farm data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null) 
            {
                throw new ArgumentNullException("reader");
            }

            ((Models.GSx.Import.TaggedEntity)reader.Farm).Tag = this.Value;
            // The Assign list may be null, and then the farm keeps its tag with no name.
            if (reader.RootModelObjects.Assign != null)
            {
                foreach (Models.GSx.Import.Assign tempAssign in reader.RootModelObjects.Assign)
                {
                    // Every matching Assign entry sets the name, so the last match in the list
                    // wins.
                    if (tempAssign.Entity == Models.GSx.Import.AssignEntity.Farm && tempAssign.ID == this.Value)
                    {
                        reader.Farm.Name = tempAssign.Name;
                    }
                }
            }
        }
        #endregion
    }
}

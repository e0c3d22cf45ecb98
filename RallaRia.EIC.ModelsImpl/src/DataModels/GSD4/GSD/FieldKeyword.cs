namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the Field keyword.
    /// </summary>
    [Keyword("field")]
    [Keyword("Field")]
    public class FieldKeyword : KeywordIntValue
    {
        #region Constructors.

        /// <summary>
        /// Initializes a new instance of the FieldKeyword class.
        /// </summary>
        public FieldKeyword()
        {
            //No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Field";
        }
        #endregion

        #region Methods.
        /// <summary>
        /// Stores field data.
        /// </summary>
        /// <param name="reader">Data store to use for storing field data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            ((Models.GSx.Import.TaggedEntity)reader.Field).Tag = this.Value;
            // The Assign list may be null, and then the field keeps its tag with no name.
            if (reader.RootModelObjects.Assign != null)
            {
                foreach (Models.GSx.Import.Assign tempAssign in reader.RootModelObjects.Assign)
                {
                    // Every matching Assign entry sets the name, so the last match in the list
                    // wins.
                    if (tempAssign.Entity == Models.GSx.Import.AssignEntity.Field && tempAssign.ID == this.Value)
                    {
                        reader.Field.Name = tempAssign.Name;
                    }
                }
            }
        }
        #endregion
    }
}

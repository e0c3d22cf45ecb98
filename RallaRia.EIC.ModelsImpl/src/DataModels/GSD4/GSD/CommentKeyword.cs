namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    using System;
    using RallaRia.EIC.Models.GSx.FileParser;

    /// <summary>
    /// Represents the Comment keyword.
    /// </summary>
        [Keyword("comment")]
        [Keyword("Comment")]
    public class CommentKeyword : GSDKeyword
    {
        /// <summary>
        /// Initializes a new instance of the CommentKeyword class.
        /// </summary>
        public CommentKeyword()
        {
            // No need to set LoadDefault in constructor as TaskRegions are not created yet at this stage.
            this.KeywordName = "Comment";
        }

        #region Methods.

        /// <summary>
        /// Stores comment data specific to Task Region.
        /// </summary>
        /// <param name="reader">Data store to use for storing comment data.</param>
        /// <exception cref="System.ArgumentNullException">when parameter is null.</exception>
        public override void Store(GSDReader reader)
        {
            // A Comment keyword stores nothing. It only checks the reader argument, so comment
            // lines have no effect on the task region.
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
        }
        #endregion
    }
}

using System;
using RallaRia.UnitSystem;
using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Task</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("Task"), RallaRia.EIC.Models.GSx.FileParser.Keyword("visit"),
    RallaRia.EIC.Models.GSx.FileParser.Keyword("task"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Visit")]
    public class TaskKeyword : KeywordIntValue
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskKeyword"/> class.
        /// </summary>
        public TaskKeyword()
        {
            // "Task" and "Visit", in either case, are both handled here as the task ID keyword.
            KeywordName = "Task";
        }

        #region IGSDKeyword Members
        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }
            // Overwrites any earlier task ID, so the last Task or Visit line in the file wins.
            reader.Task.TaskID = Value;
        }
        #endregion
    }
}

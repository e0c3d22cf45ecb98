namespace RallaRia.EIC.ModelsImpl {
    using System.Collections.Generic;

    /// <summary>
    /// Processor that resolves and validates the references of a target stream.
    /// </summary>
    public interface ITargetStreamProcessor {
        /// <summary>
        /// Sets the references.
        /// </summary>
        void SetReferences();
        /// <summary>
        /// Validates the references.
        /// </summary>
        /// <param name="errors">
        /// The collection receiving the errors found.
        /// </param>
        /// <returns>
        /// True if the references are valid, else false.
        /// </returns>
        bool ValidateReferences(ICollection<string> errors);
    }
}

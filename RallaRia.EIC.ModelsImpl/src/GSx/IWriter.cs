namespace RallaRia.EIC.ModelsImpl.GSx {
    /// <summary>
    /// The contract for writing one card stream. Open comes first. Each WriteEntityStart is matched
    /// by a WriteEntityEnd, with any attributes written in between. Flush or Close finishes the
    /// output.
    /// </summary>
    public interface IWriter {
        /// <summary>
        /// Opens the specified stream.
        /// </summary>
        /// <param name="stream">
        /// The stream.
        /// </param>
        void Open(GSxStream stream);
        /// <summary>
        /// Writes the entity start.
        /// </summary>
        /// <param name="entity">
        /// The entity.
        /// </param>
        void WriteEntityStart(object entity);
        /// <summary>
        /// Writes the entity attribute.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        bool WriteEntityAttribute(string name);
        /// <summary>
        /// Writes the entity end.
        /// </summary>
        void WriteEntityEnd();
        /// <summary>
        /// Closes this instance.
        /// </summary>
        void Close();
        /// <summary>
        /// Flushes this instance.
        /// </summary>
        void Flush();
    }
}

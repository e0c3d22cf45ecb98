using System;
using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Defines the constructs of the writer interface.
	/// </summary>
	public interface IWriter
	{
		/// <summary>
		/// Opens the given TargetStream for writing.
		/// </summary>
		/// <param name="stream">TargetStream to write to.</param>
		/// <exception cref="ArgumentNullException">Thrown when the stream to write to is invalid.</exception>
		void Open(TargetStream stream);

        /// <summary>
        /// Writes the start of an entity element
        /// </summary>
        /// <param name="entity">Entity to write</param>
        void WriteEntityStart(object entity);
		
		/// <summary>
		/// Returns a flag rather than throwing, so callers must check it to learn whether the
		/// attribute was written.
		/// </summary>
		bool WriteEntityAttribute(string name);

		/// <summary>
		/// Each call closes the entity opened by the matching WriteEntityStart.
		/// </summary>
		void WriteEntityEnd();

		void Close();
		
		void Flush();
	}
}

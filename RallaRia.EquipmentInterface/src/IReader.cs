using System;
using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Defines the constructs of the reader interface.
	/// </summary>
	public interface IReader
	{
		/// <summary>
		/// Gets the next entity from the file.
		/// </summary>
		object CurrentEntity
		{
			// Holds the entity loaded by the last Read that returned true; its value is only
			// meaningful between a successful Read and the next call.
			get;
		}

		/// <summary>
		/// Opens the IReader to the given TargetStream.
		/// </summary>
		/// <param name="stream">TargetStream of information to be read.</param>
		/// <exception cref="ArgumentNullException">Thrown when the TargetStream is invalid.</exception>
		/// <exception cref="System.IO.IOException">Thrown when the formatting cannot be determined.</exception>
		void Open(TargetStream stream);

		/// <summary>
		/// Reads the next entity from the given TargetStream.  If an entity exists, Reader.CurrentEntity
		/// will contain the entity.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if a stream has not been opened for reading.</exception>
		/// <exception cref="InvalidCastException">Thrown if the underlaying file format is invalid.</exception>
		/// <exception cref="NotSupportedException">Thrown if an error in the implementation is detected</exception>
		/// <returns>true if a data exists to read; false if no entity exists (EOF).</returns>
		bool Read();
		
		/// <summary>
		/// Closes the current stream being read by the Reader.
		/// </summary>
		/// <exception cref="InvalidOperationException">Thrown if a stream has not been opened for reading.</exception>
		/// <exception cref="System.IO.IOException">Thrown if the underlying file no longer exists or permissions issues arise.</exception>
		void Close();
	}
}

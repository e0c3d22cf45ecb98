using System.Collections;

namespace RallaRia.Utilities
{
    /// <summary>
    /// One overload returns a new list; the other appends to the caller's list, so results from
    /// several objects can collect in one list.
    /// </summary>
    public interface IValidate
    {
        /// <summary>
        /// Validates the current instance
        /// </summary>
        /// <returns>Arraylist of validation results</returns>
        ArrayList Validate();

        /// <summary>
        /// Validates the current instance
        /// </summary>
        /// <param name="validationMessages">Arraylist containing somevalidation messages; new validation messages are appended to the end.</param>
        void Validate(ArrayList validationMessages);
    }
}

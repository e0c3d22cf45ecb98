using System.Collections.Generic;

namespace RallaRia.EIC.Models
{
    /// <summary>
    /// CanValidate gates the rest: when it is false, IsValid is false and Validate reports no
    /// errors.
    /// </summary>
    public interface IValidate
    {
        /// <summary>
        /// Returns true if the stream supports validation
        /// </summary>
        bool CanValidate { get; }

        /// <summary>
        /// Flag indicating whether target stream contains valid data.
        /// Eventually this handle the logic so we can just call IsValid. Allows integration into 
        /// an error system. if the user wants more info they can call Validate. Validate Resets 
        /// and sets the flag
        /// </summary>
        bool IsValid { get; }


        /// <summary>
        /// Method to validate the stream.  If the IValidate.CanValidate is false, 
        /// IValidate.IsValid will return false and there will be no errors.
        /// </summary>
        bool Validate(out ICollection<string> errors);

    }
}

using System;

namespace RallaRia.EIC.ModelsImpl.DataModels
{
    /// <summary>
    /// Thrown when a target stream cannot do what it is asked (a stream not exported yet, data
    /// that cannot be written).
    /// </summary>
    [Serializable]
    public class TargetStreamException : Exception
    {
        public TargetStreamException(string message)
            : base(message)
        {
        }

        public TargetStreamException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// Thrown when a target stream's data fails validation; the message lists the errors.
    /// </summary>
    [Serializable]
    public class ValidationException : TargetStreamException
    {
        public ValidationException(string message)
            : base(message)
        {
        }
    }
}

/*
 * Exception whose message names a requested action that is invalid.
 */
using System;

namespace RallaRia.EIC.SpatialTools.Exceptions
{
    public sealed class ActionException : ApplicationException
    {
        private const string actionExceptionString = "The requested action {0} is invalid.";
        private const string requiredDataException = "An invalid or missing argument was encountered. Argument = {0}.";
        public ActionException(string action) :
            base(string.Format(actionExceptionString, action))
        {
            // The base message is already formatted when this runs; a null or empty action throws
            // ArgumentException instead.
            if (string.IsNullOrEmpty(action))
            {
                throw new ArgumentException(string.Format(requiredDataException, "Action"));
            }
        }
    }
}

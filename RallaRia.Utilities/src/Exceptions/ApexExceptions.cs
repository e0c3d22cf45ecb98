using System;
using System.Security;


namespace RallaRia.Exceptions
{
	#region ResourceNotFoundException

	/// <summary>
	/// The exception that is thrown when a required resource cannot be found.
	/// </summary>
	public sealed class ResourceNotFoundException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resource">Identifier of the resource that cannot be found.</param>
		public ResourceNotFoundException(string resource) :
			base(string.Format(RallaRia.Utilities.Strings.ResourceNotFound, resource))
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="resource">Identifier of the resource that cannot be found.</param>
		/// <param name="innerException">InnerException.</param>
		public ResourceNotFoundException(string resource, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.ResourceNotFound, resource), innerException)
		{

			// The base constructor has already run, so a null innerException yields an
			// ArgumentNullException in place of this exception. The same pattern applies to every
			// innerException overload below.
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // ResourceNotFoundException

	#endregion

	#region DateException

	/// <summary>
	/// The exception that is thrown when a date is invalid.
	/// </summary>
	public sealed class DateException : ApplicationException 
	{
		/// <summary>
		/// Constructor.
		/// </summary>		
		public DateException() :
			base(RallaRia.Utilities.Strings.DateException)
		{}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="innerException">InnerException.</param>
		public DateException(Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.DateException, innerException))
		{

			// The inner exception is formatted into the message and is not passed on as
			// InnerException, so this exception's InnerException stays null.
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // DateException

	#endregion

	#region OutOfRangeException

	/// <summary>
	/// The exception that is thrown when a value is outside of defined ranges.
	/// </summary>
	public sealed class OutOfRangeException : ApplicationException 
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="minimum">Limitation lowest value.</param>
		/// <param name="maximum">Limitation highest value.</param>
		public OutOfRangeException(long minimum, long maximum) :
			base(string.Format(RallaRia.Utilities.Strings.OutOfRangeException, minimum, maximum))
		{}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="minimum">Limitation lowest value.</param>
		/// <param name="maximum">Limitation highest value.</param>
		/// <param name="innerException">InnerException.</param>
		public OutOfRangeException(long minimum, long maximum, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.OutOfRangeException, minimum, maximum), innerException)
		{

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="minimum">Limitation lowest value.</param>
		/// <param name="maximum">Limitation highest value.</param>
		public OutOfRangeException(double minimum, double maximum) :
			base(string.Format(RallaRia.Utilities.Strings.OutOfRangeException, minimum, maximum))
		{}


		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="minimum">Limitation lowest value.</param>
		/// <param name="maximum">Limitation highest value.</param>
		/// <param name="innerException">InnerException.</param>
		public OutOfRangeException(double minimum, double maximum, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.OutOfRangeException, minimum, maximum), innerException)
		{

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // OutOfRangeException

	#endregion

	#region LengthException

	/// <summary>
	/// The exception that is thrown when a length is outside of valid bounds.
	/// </summary>
	public sealed class LengthException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="elementName">Name of the element being measured.</param>
		/// <param name="maximum">Upper bound limit.</param>
		public LengthException(string elementName, long maximum) :
			base(string.Format(RallaRia.Utilities.Strings.LengthException, elementName, maximum))
		{

			// The message is built with the name before this check runs, so an empty name only
			// fails here, after formatting.
			if (elementName == null || elementName.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "ElementName")));
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="elementName">Name of the element being measured.</param>
		/// <param name="maximum">Upper bound limit</param>
		/// <param name="innerException">InnerException.</param>
		public LengthException(string elementName, long maximum, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.LengthException, elementName, maximum), innerException)
		{

			// The name is checked before the inner exception, so when both are invalid the name
			// error wins.
			if (elementName == null || elementName.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "ElementName")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // LengthException

	#endregion

	#region LastChanceException

	/// <summary>
	/// The default exception handler exception.
	/// </summary>
	public sealed class LastChanceException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fileName">File name where the exception occurred.</param>
		public LastChanceException(string fileName) :
			base(string.Format(RallaRia.Utilities.Strings.LastChanceException, fileName))
		{

			// Each check throws through ExceptionManager from inside a constructor, so the caller
			// never receives the instance it asked for.
			if (fileName == null || fileName.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "FileName")));
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="fileName">File name where the exception occurred.</param>
		/// <param name="innerException">InnerException.</param>
		public LastChanceException(string fileName, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.LastChanceException, fileName), innerException)
		{

			if (fileName == null || fileName.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "FileName")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // LastChanceException	

	#endregion

	#region StateException

	/// <summary>
	/// The exception that is thrown when the state of the managed module is not valid.
	/// </summary>
	public sealed class StateException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="description">Short description of exception.</param>
		public StateException(string description) :
			base(string.Format(RallaRia.Utilities.Strings.StateException, description))
		{

			if (description == null || description.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Description")));
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="description">Short description of exception.</param>
		/// <param name="innerException">InnerException.</param>
		public StateException(string description, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.StateException, description), innerException)
		{

			if (description == null || description.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Description")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}
	} // StateException	

	#endregion

	#region ActionException

	/// <summary>
	/// The exception that is thrown when an action is invalid.
	/// </summary>
	public sealed class ActionException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="action">Action that could not be completed.</param>
		public ActionException(string action) :
			base(string.Format(RallaRia.Utilities.Strings.ActionException, action))
		{

			if (action == null || action.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Action")));
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="action">Action that could not be completed.</param>
		/// <param name="innerException">InnerException.</param>
		public ActionException(string action, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.ActionException, action), innerException)
		{

			if (action == null || action.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Action")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}	
	} // ActionException

	#endregion

	#region RegistrationException

	/// <summary>
	/// The exception that is thrown when a registration is invalid.
	/// </summary>
	public sealed class RegistrationException : ApplicationException
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="description">Short description of exception.</param>
		public RegistrationException(string description) :
			base(string.Format(RallaRia.Utilities.Strings.RegistrationException, description))
		{

			if (description == null || description.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Description")));
			
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="description">Short description of exception.</param>
		/// <param name="innerException">InnerException.</param>
		public RegistrationException(string description, Exception innerException) :
			base(string.Format(RallaRia.Utilities.Strings.RegistrationException, description), innerException)
		{

			if (description == null || description.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "Description")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
									
			
		}	
	} // RegistrationException

	#endregion

	# region UoMConversionException
	/// <summary>
	/// Both unit names are required, and either one missing throws an ArgumentException that names
	/// it.
	/// </summary>
	public sealed class UoMConversionException : ApplicationException
	{
		public UoMConversionException(string unitOrginal, string unitTarget) : 
			base(String.Format(RallaRia.Utilities.Strings.UoMConversionException, unitOrginal, unitTarget))
		{
			// Checked in order: original unit, then target unit, then inner exception. The first
			// failure is the one thrown.
			if (unitOrginal == null || unitOrginal.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "UnitOriginal")));

			if (unitTarget == null || unitTarget.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "UnitTarget")));
		}

		public UoMConversionException(string unitOrginal, string unitTarget, Exception innerException) :
			base(String.Format(RallaRia.Utilities.Strings.UoMConversionException, unitOrginal, unitTarget), innerException)
		{
			if (unitOrginal == null || unitOrginal.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "UnitOriginal")));

			if (unitTarget == null || unitTarget.Length == 0)
				ExceptionManager.Throw(new ArgumentException(string.Format(RallaRia.Utilities.Strings.RequiredDataException, "UnitTarget")));

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));	
		}
		
	}

	#endregion


	#region TooManyDiscreteValuesException
	/// <summary>
	/// Summary description for TooManyDiscreteValuesException.
	/// </summary>
	public sealed class TooManyDiscreteValuesException : ApplicationException 
	{

		public TooManyDiscreteValuesException() :
			base(RallaRia.Utilities.Strings.TooManyDiscreteLegends)
		{}

		public TooManyDiscreteValuesException(Exception innerException) :
			base(RallaRia.Utilities.Strings.TooManyDiscreteLegends, innerException)
		{

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
			
										
			
		}
	}
	#endregion

	#region UnsupportedCoordinateSystemException
	/// <summary>
	/// Summary description for UnsupportedCoordinateSystemException.
	/// </summary>
	public sealed class UnsupportedCoordinateSystemException : ApplicationException 
	{

		public UnsupportedCoordinateSystemException() :
			base(RallaRia.Utilities.Strings.UnsupportedCoordinateSysetm)
		{}

		public UnsupportedCoordinateSystemException(Exception innerException) :
			base(RallaRia.Utilities.Strings.UnsupportedCoordinateSysetm, innerException)
		{

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
			
										
			
		}
	}
	#endregion

	#region COLLinearGCPException
	/// <summary>
	/// Summary description for COLLinearGCPException.
	/// </summary>
	public sealed class COLLinearGCPException : ApplicationException 
	{

		public COLLinearGCPException() :
			base(RallaRia.Utilities.Strings.CoLinearGCPException)
		{}

		public COLLinearGCPException(Exception innerException) :
			base(RallaRia.Utilities.Strings.CoLinearGCPException, innerException)
		{

			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
			
										
			
		}
	}
	#endregion

	#region NoIntersectionException
	/// <summary>
	/// Summary description for NoIntersectionException.
	/// </summary>
	public sealed class NoIntersectionException : ApplicationException
	{
		public NoIntersectionException() :
			base(RallaRia.Utilities.Strings.NoIntersectionException)
		{}
		public NoIntersectionException(Exception innerException) :
			base(RallaRia.Utilities.Strings.NoIntersectionException, innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
		/// <summary>
		/// Constructor overloading for a custom message
		/// </summary>
		/// <param name="message"></param>
		public NoIntersectionException(string message) : base(message) { }
	}
	#endregion

	#region InvalidOrMissingProjectionParametersException

	public sealed class InvalidOrMissingProjectionParametersException : ApplicationException
	{
		public InvalidOrMissingProjectionParametersException() :
			base (RallaRia.Utilities.Strings.InvalidOrMissingProjectionParametersException)
		{}

		public InvalidOrMissingProjectionParametersException(Exception innerException) :
			base(RallaRia.Utilities.Strings.InvalidOrMissingProjectionParametersException, innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
	}

	#endregion

	#region InvalidBoundaryDataException

	public sealed class InvalidBoundaryDataException : ApplicationException
	{
		/// <summary>
		/// Only the parameterless constructor appends the possible-reason text. The innerException
		/// overload uses the first message alone.
		/// </summary>
		public InvalidBoundaryDataException() :
			base (RallaRia.Utilities.Strings.InvalidBoundaryDataException + "\n\r" +
					RallaRia.Utilities.Strings.InvalidBoundaryPossibleReason)
		{}

		public InvalidBoundaryDataException(Exception innerException) :
			base(RallaRia.Utilities.Strings.InvalidBoundaryDataException, innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
	}

	#endregion

	#region InvalidBoundaryException

	public sealed class InvalidBoundaryException : ApplicationException
	{
		public InvalidBoundaryException() :
			base(RallaRia.Utilities.Strings.InvalidBoundary)
		{}

		public InvalidBoundaryException(Exception innerException) :
			base(RallaRia.Utilities.Strings.InvalidBoundary, innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
	}

	#endregion

	#region InvalidInputFile

	public sealed class InvalidInputFile : ApplicationException
	{
		public InvalidInputFile() :
			base(RallaRia.Utilities.Strings.InvalidInputFile)
		{}

		public InvalidInputFile(Exception innerException) :
			base(RallaRia.Utilities.Strings.InvalidInputFile, innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
	}

	#endregion

	#region ImageToBigOutofMemory

	public sealed class ImageToBigOutofMemory : ApplicationException
	{
		/// <summary>
		/// Takes the caller's message as is, with no resource lookup and no validation.
		/// </summary>
		public ImageToBigOutofMemory(string message) : base(message) { }
	}

	#endregion

	#region UnableToProjectPointException

	public sealed class UnableToProjectPointException : ApplicationException
	{
		/// <summary>
		/// Latitude comes first and longitude second in the format arguments.
		/// </summary>
		public UnableToProjectPointException(double latitude, double longitude) :
			base(String.Format(RallaRia.Utilities.Strings.UnableToProject, latitude, longitude))
		{}

		public UnableToProjectPointException(double latitude, double longitude, Exception innerException) :
			base(String.Format(RallaRia.Utilities.Strings.UnableToProject, latitude, longitude), innerException)
		{
			if (innerException == null)			
				ExceptionManager.Throw(new ArgumentNullException("InnerException"));
		}
	}
	#endregion
}

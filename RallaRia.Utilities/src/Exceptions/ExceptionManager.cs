using System;

namespace RallaRia.Exceptions
{
	/// <summary>
	/// Singleton Class to handle exceptions.  This will allow the handling of exceptions in one
	/// common location so that all consuming source will have a consistent exception handling process.
	/// This System will support two types of notification, one is to just throw the error with some custom
	/// data surrounding it, the other will just handle the exception silently.
	/// </summary>
	public sealed class ExceptionManager
	{
		# region Constructors
		/// <summary>
		/// Private constructor; only the static members are meant to be used.
		/// </summary>
		private ExceptionManager()
		{
		}
		# endregion
		
		# region Public Methods

		/// <summary>
		/// A null argument is replaced by ArgumentNullException, which the recursive call throws,
		/// so the final throw line is never reached with null.
		/// </summary>
		public static void Throw(Exception exception)
		{
			if (exception == null)
			{
				Throw(new ArgumentNullException("exception"));
			}

			// Rethrowing here resets the exception's stack trace to this method.
			throw exception;
		}

		public static void Show(Exception exception)
		{
			if (exception == null)
			{
				// Throws before any dialog is created, so no dialog is shown for null.
				Throw(new ArgumentNullException("exception"));
			}

			ExceptionDialog exceptionDialog = new ExceptionDialog(exception);
			
			// Modal, so it blocks the calling thread until the user closes it; Dispose follows
			// only after a normal return.
			exceptionDialog.ShowDialog();
			exceptionDialog.Dispose();
		}

		#endregion
	}
}

using System;
using RallaRia.Collections;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface
{
	/// <summary>Class to represent a strongly typed collection of InstalledApplication objects.</summary>
	[Serializable()]
	public sealed class InstalledApplications : CollectionBase
	{
		/// <summary>Adds an InstalledApplication to the collection.</summary>
		///
		/// <param name="application">InstalledApplication to be added to the collection.</param>
		///
		public void Add(InstalledApplication application)
		{
			// Validation errors are gathered first and thrown once, outside the try, so that
			// ExceptionManager.Throw is the only exit point for argument failures.
			Exception ex = null;
			try
			{
				// Check parameters
				if (application == null)
				{
					ex = new ArgumentNullException("application", Strings.InvalidApplicationNull);
				}
				else if (Contains(application))
				{
					// Duplicates are refused because Items is keyed by the application itself, so
					// adding the same object twice would fail in the underlying collection.
					ex = new InvalidOperationException(String.Format(Strings.ApplicationAlreadyAdded, application));
				}
			}
			catch (Exception e)
			{
				// Any failure while checking the argument, such as in Contains or the message
				// format, is wrapped so callers see a single InvalidOperationException type.
				ex = new InvalidOperationException(String.Format(Strings.Unexpected, Strings.ContextArguments), e);
			}

			if(ex != null)
			{
			    ExceptionManager.Throw(ex);
			}

			// The application is used as both key and value, which is what lets Contains and
			// Remove look it up by the object alone.
			this.Items.Add(application, application);
		}

		/// <summary>Determines whether an InstalledApplication is in the InstalledApplications.</summary>
		///
		/// <param name="application">The InstalledApplication to locate in the InstalledApplications.</param>
		/// <returns>true if item is found in the InstalledApplications; otherwise, false.</returns>
		///
		public bool Contains(InstalledApplication application)
		{
			Exception ex = null;
			try
			{
				// Check parameters
				if (application == null)
				{
					ex = new ArgumentNullException("application", Strings.InvalidApplicationNull);
				}
			}
			catch (Exception e)
			{
				ex = new InvalidOperationException(String.Format(Strings.Unexpected, Strings.ContextArguments), e);
			}

			if(ex != null)
			{
			    ExceptionManager.Throw(ex);
			}

			// Lookup goes through the key, so the result depends on how InstalledApplication
			// defines equality.
			return this.Items.Contains(application);
		}

		/// <summary>Removes an InstalledApplication from the collection.</summary>
		///
		/// <param name="application">InstalledApplication to be removed from the collection.</param>
		///
		public void Remove(InstalledApplication application)
		{
			Exception ex = null;
			try
			{
				// Check parameters
				if (application == null)
				{
					ex = new ArgumentNullException("application", Strings.InvalidApplicationNull);
				}
			}
			catch (Exception e)
			{
				ex = new InvalidOperationException(String.Format(Strings.Unexpected, Strings.ContextArguments), e);
			}

			if(ex != null)
			{
			    ExceptionManager.Throw(ex);
			}

			this.Items.Remove(application);
		}
	}
}

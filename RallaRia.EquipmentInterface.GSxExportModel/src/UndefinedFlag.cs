using System;
using RallaRia.EquipmentInterface.Domain;
using RallaRia.Exceptions;
using RallaRia.Utilities;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A flag identified only by its text.
	/// </summary>
	public class UndefinedFlag : IBucketItem
	{
		#region Private Member Variables
		/// <summary>
		/// Starts as an empty string, so a default-built flag never returns null.
		/// </summary>
		private string _undefinedFlagString = string.Empty;
		#endregion

		#region Public Constructors and Destructors
		/// <summary>
		/// Default constructor
		/// </summary>
		public UndefinedFlag() 
		{}

		/// <summary>
		/// Constructor allowing each field to be intialized.
		/// </summary>
		/// <param name="undefinedFlagString">The undefined flag string.</param>
		public UndefinedFlag(string undefinedFlagString)
		{
			if(undefinedFlagString == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("UndefinedFlagString")) ;
			}

			// The constructor stores the text as given, while the setter passes it through
			// MakeValidLegacyName, so the two paths can produce different strings for the same
			// input.
			_undefinedFlagString = undefinedFlagString;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the undefined flag string. A value that is set is first made into a valid legacy name.
		/// </summary>
		public string UndefinedFlagString 
		{
			get { return _undefinedFlagString;}
			set 
			{
				if(value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException("UndefinedFlagString")) ;
				}

				// Text assigned here is made into a valid legacy name before it is stored.
				_undefinedFlagString = StringValidation.MakeValidLegacyName(value); 
			}
		}
		#endregion

		#region IBucketItem Members

		/// <summary>
		/// Returns the .NET type used to bin bucket items together in an <see cref="EicDataModelRoot"/>.
		/// </summary>
		/// <returns>The .NET type used to bucket this item.</returns>
		public System.Type GetBucketType()
		{
			return GetType();
		}
		#endregion

	}
}

using System;
namespace RallaRia.EquipmentInterface.Archive
{
	/// <summary>
	/// I-face for sharing Legacy Identification between archive entries
	/// </summary>
	public interface ILegacyIdentification
	{
		/// <summary>
		/// Provides method of getting and setting client Id in the Legacy Elements
		/// </summary>
		int ClientId
		{
			// Setting an id also fills in an empty name and marks the id as specified.
			get;
			set;
		}

		/// <summary>
		/// Provides method of getting and setting farm Id in the Legacy Elements
		/// </summary>
		int FarmId
		{
			get;
			set;
		}

		/// <summary>
		/// Provides method of getting and setting field Id in the Legacy Elements
		/// </summary>
		int FieldId
		{
			get;
			set;
		}

		/// <summary>
		/// Provide new client name
		/// </summary>
		string ClientName
		{
			// Names must not be null or empty.
			get;
			set;
		}

		/// <summary>
		/// Provide new farm name
		/// </summary>
		string FarmName
		{
			get;
			set;
		}

		/// <summary>
		/// Provide new field name
		/// </summary>
		string FieldName
		{
			get;
			set;
		}

		/// <summary>
		/// Display name governed by Client, Farm and Field
		/// </summary>
		string DisplayName
		{
			get;
		}

		/// <summary>
		/// Determines whether all items have been set
		/// </summary>
		bool AllElementsPresent
		{
			// This is true only when client, farm, field, date and time have all been set.
			get;
		}

		/// <summary>
		/// Provides access to the date from
		/// the Legacy Identification
		/// </summary>
		DateTime Date
		{
			// Once a time is set, setting the date changes only the year and keeps the time within
			// the year.
			get;
			set;
		}

		/// <summary>
		/// Provides access to set the time of a legacy Identification
		/// </summary>
		/// <param name="time">Time in seconds</param>
		void SetTime(int time);
	}
}

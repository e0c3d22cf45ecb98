using System;
using RallaRia.Exceptions;
namespace RallaRia.EquipmentInterface.Archive
{
	/// <summary>
	/// Method of storing
	/// information about legacy Id's in the archive
	/// </summary>
	public class LegacyIdentification : ILegacyIdentification
	{
		#region class members
		/// <summary>
		/// Holds the Client Id
		/// </summary>
		private int _clientId = -1;

		/// <summary>
		/// Holds the Farm Id
		/// </summary>
		private int _farmId = -1;

		/// <summary>
		/// Holds the Field Id
		/// </summary>
		private int _fieldId = -1;

		/// <summary>
		/// Holds the Client Name
		/// </summary>
		private string _clientName = string.Empty;

		/// <summary>
		/// Holds the Farm Name
		/// </summary>
		private string _farmName = string.Empty;

		/// <summary>
		/// Holds the Field Name
		/// </summary>
		private string _fieldName = string.Empty;

		/// <summary>
		/// Holds whether the client was set
		/// </summary>
		private bool _clientSpecified = false;

		/// <summary>
		/// Holds whether the Farm was set
		/// </summary>
		private bool _farmSpecified = false;

		/// <summary>
		/// Holds whether the field was set
		/// </summary>
		private bool _fieldSpecified = false;

		/// <summary>
		/// Holds the date
		/// </summary>
		private DateTime _date;

		/// <summary>
		/// Determines if the date has been set
		/// </summary>
		private bool _dateSpecified = false;

		/// <summary>
		/// Determines whether the Time has been set
		/// </summary>
		private bool _timeSpecified = false;
		#endregion

		#region constructors
		public LegacyIdentification()
		{
		}
		#endregion

		#region Accessors/Modifiers
		/// <summary>
		/// Provide new client Id
		/// </summary>
		public int ClientId
		{
			get { return _clientId; }
			set 
			{
				_clientId = value;
				// The name is filled in only when none was set, so a name given earlier survives a
				// later id; the id goes into the localized template.
				if(string.IsNullOrEmpty(ClientName))
				{
					ClientName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.ClientName,  _clientId);
				}
				_clientSpecified = true;
			}
		}

		/// <summary>
		/// Provide new farm Id
		/// </summary>
		public int FarmId
		{
			get { return _farmId; }
			set 
			{
				_farmId = value;
				if (string.IsNullOrEmpty(FarmName))
				{
					FarmName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.FarmName, _farmId);
				}
				_farmSpecified = true;
			}
		}

		/// <summary>
		/// Provide new field Id
		/// </summary>
		public int FieldId
		{
			get { return _fieldId; }
			set 
			{ 
				_fieldId = value;
				if (string.IsNullOrEmpty(FieldName))
				{
					FieldName = string.Format(System.Globalization.CultureInfo.CurrentCulture, Strings.FieldName, _fieldId);
				}
				_fieldSpecified = true;
			}
		}

		/// <summary>
		/// Provide new client name
		/// </summary>
		public string ClientName
		{
			get { return _clientName; }
			set 
			{
				// The null and empty checks keep the names non-empty once set, which the id
				// setters rely on to decide whether to fill in a default.
				if (string.IsNullOrEmpty(value))
					ExceptionManager.Throw(new ArgumentNullException("ClientName"));
				_clientName = value; 
			}
		}

		/// <summary>
		/// Provide new farm name
		/// </summary>
		public string FarmName
		{
			get { return _farmName; }
			set
			{
				if (string.IsNullOrEmpty(value))
					ExceptionManager.Throw(new ArgumentNullException("FarmName"));
				_farmName = value;
			}
		}

		/// <summary>
		/// Provide new field name
		/// </summary>
		public string FieldName
		{
			get { return _fieldName; }
			set
			{
				if (string.IsNullOrEmpty(value))
					ExceptionManager.Throw(new ArgumentNullException("FieldName"));
				_fieldName = value;
			}
		}

		/// <summary>
		/// Display name governed by Client, Farm and Field
		/// </summary>
		public string DisplayName
		{
			// The names start empty, so an unset part leaves a blank between the commas.
			get { return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}, {1}, {2}", 
						this.ClientName, this.FarmName, this.FieldName); }
		}

		/// <summary>
		/// Determines if all the required elements are present to display properly
		/// </summary>
		public bool AllElementsPresent
		{
			get
			{
				// The ids and names are not checked here; only the specified flags count, so an
				// entry built with ids but no date or time reports false.
				return
					_clientSpecified &&
					_farmSpecified &&
					_fieldSpecified &&
					_dateSpecified &&
					_timeSpecified;
			}
		}

		/// <summary>
		/// Provides the date information.
		/// </summary>
		public DateTime Date
		{
			get
			{
				return _date;
			}
			set
			{
				// When a time has already been set, only the year of the new value is taken and
				// the offset from January 1 is kept. For example, a time of 3600 seconds followed
				// by a date in 2010 gives 1 January 2010 01:00.
				if (_timeSpecified)
				{
					// The offset has to be read before _date is overwritten, because it is
					// measured from the old year's start.
					TimeSpan dateframe = _date - new DateTime(_date.Year, 1, 1);
					_date = new DateTime(value.Year, 1, 1);
					_date += dateframe;
				}
				else
				{
					_date = value;
				}
				_dateSpecified = true;
			}
		}

		/// <summary>
		/// Sets the time relative to the start of the year of the date
		/// </summary>
		/// <param name="time">New time in seconds.</param>
		public void SetTime(int time)
		{
			// Use the current year as the base frame.
			DateTime dateframe = new DateTime(DateTime.Now.Year, 1,1);
			
			// If the Date has been specified, its year is used
			// as the base frame instead.
			if (_dateSpecified)
			{
				// The seconds are counted from January 1 of the date's year, so 86400 lands on 2
				// January.
				dateframe =new DateTime(_date.Year, 1, 1);
			}
			// Create a timespan of the seconds.
			TimeSpan timeframe = new TimeSpan(0,0, 0, time, 0);

			// Set the time.
			_date = dateframe + timeframe;

			// Mark time is set.
			_timeSpecified = true;
		}

		/// <summary>
		/// Return the String of the display name
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			// ToString returns the same text as DisplayName, so anything shown in lists matches
			// it.
			return this.DisplayName;
		}
		#endregion
	}
}

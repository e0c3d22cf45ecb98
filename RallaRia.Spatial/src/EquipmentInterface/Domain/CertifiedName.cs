using System;
using System.Globalization;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.Domain
{
	/// <summary>
	/// Equipment identity of a non-empty name and serial number, where equality and hash ignore
	/// letter case. As a MarshalByRefObject it reaches other application domains as a proxy, not a
	/// copy.
	/// </summary>
	public class CertifiedName:MarshalByRefObject
	{
		private bool _hashCodeCalculated = false;
		private int  _hashCode;

		private string _name = string.Empty;
		private string _serialNumber = string.Empty;

		/// <summary>
		/// Constructor.
		/// </summary>
		public CertifiedName(
			string name,
			string serialNumber)
		{
			if(name == null || name.Length == 0)
				ExceptionManager.Throw(
					new ArgumentException(
					string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "name")));
				
			if(serialNumber == null || serialNumber.Length == 0)
				ExceptionManager.Throw(
					new ArgumentException(Strings.InvalidSerialNumber));

			_name = name;
			_serialNumber = serialNumber;
		}

		/// <summary>
		/// Gets and sets Name.
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				if(value == null || value.Length == 0)
					ExceptionManager.Throw(
						new ArgumentException(
						string.Format(CultureInfo.CurrentCulture, Strings.RequiredDataException, "value")));
				_name = value;
			}
		}

		/// <summary>
		/// Gets and sets SerialNumber. Serial number cannot be null or empty.
		/// </summary>
		public string SerialNumber
		{
			get
			{
				return _serialNumber;
			}
			set
			{
				if(value == null || value.Length == 0)
					ExceptionManager.Throw(
						new ArgumentException(
						string.Format(Strings.RequiredDataException, "value")));
				_serialNumber = value;
			}
		}

		/// <summary>
		/// Equality operator.  Returns true if lhs is equal to rhs, otherwise false.
		/// </summary>
		/// <param name="lhs">Left Hand Side</param>
		/// <param name="rhs">Right Hand Side</param>
		/// <returns>True if equal, otherwise False</returns>
		public static bool operator==(CertifiedName lhs, CertifiedName rhs)
		{	
			bool ret;
			try
			{
				// Casts to object so the null test does not re-enter this operator.
				if ((object)lhs == null)
					ret = null==(object)rhs;
				else
					ret = lhs.Equals(rhs);
			}
			catch
			{
				// Any exception thrown by Equals yields false instead of propagating.
				ret = false;
			}

			return ret;
		}

		/// <summary>
		/// Inequality operator.  Returns false if lhs is equal to rhs, otherwise true.
		/// </summary>
		/// <param name="lhs">Left Hand Side</param>
		/// <param name="rhs">Right Hand Side</param>
		/// <returns>True if not equal, otherwise False</returns>
		public static bool operator!=(CertifiedName lhs, CertifiedName rhs)
		{
			return !(lhs==rhs);
		}

		/// <summary>
		/// Used to define object equality.  This method is required 
		/// when the == operator is overriden.
		/// </summary>
		/// <returns>Boolean</returns>
		public override bool Equals( object obj )
		{
			// Requires the exact same runtime type, so a subclass instance never equals a base
			// instance.
			if ( (obj == null) || (this.GetType() != obj.GetType()) )
				return false;

			if(object.ReferenceEquals(this, obj))
				return true;

			CertifiedName t = (CertifiedName)obj;
			return 
				String.Compare(t.Name,     Name,     true, CultureInfo.InvariantCulture) == 0 &&
				0     == 
				String.Compare(t.SerialNumber, SerialNumber, true, CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Defines a uniqueness criteria.
		/// </summary>
		public override int GetHashCode()
		{	
			lock(this)
			{
				// Computed once, on the first call, under a lock on this instance.
				if ( _hashCodeCalculated == false )
				{
					_hashCodeCalculated = true;
					// Lowercasing makes "Pump"/"AB12" and "PUMP"/"ab12" hash alike, matching the
					// case-insensitive Equals.
					_hashCode = ToString().ToLowerInvariant().GetHashCode();
				}
			}
			return _hashCode;
		}

		/// <summary>
		/// This method overrides ToString() in System.Object.
		/// </summary>
		/// <returns>System.String</returns>
		public override string ToString()
		{
			// Only the serial is lowercased: name "Pump" with serial "AB12" gives "Name = Pump, SN
			// = ab12".
			return string.Format(CultureInfo.InvariantCulture, "Name = {0}, SN = {1}",Name,SerialNumber.ToLower());
		}
	}
}

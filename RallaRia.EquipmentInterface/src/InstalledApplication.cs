using System;

namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// An application installed on the computer, known by its name.
	/// </summary>
	public abstract class InstalledApplication
	{
		private string _name;
		private string _displayName;

		/// <summary>
		/// Creates an installed application with its identifying name and the name shown to the user.
		/// </summary>
		protected InstalledApplication(string name, string displayName)
		{
			_name = name;
			_displayName = displayName;
		}

		/// <summary>
		/// The identifying name of the application.
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// The name of the application shown to the user.
		/// </summary>
		public string DisplayName
		{
			get { return _displayName; }
		}

		/// <summary>
		/// Applications with the same name are the same application.
		/// </summary>
		public override bool Equals(object obj)
		{
			InstalledApplication other = obj as InstalledApplication;
			return other != null && String.Equals(_name, other._name, StringComparison.Ordinal);
		}

		public override int GetHashCode()
		{
			return _name == null ? 0 : _name.GetHashCode();
		}

		public override string ToString()
		{
			return _name;
		}
	}
}

using System.Collections.Specialized;

using RallaRia.Utilities;


namespace RallaRia.EquipmentInterface
{
	/// <summary>
	/// Contains information about current target mode application installed on computer.
	/// </summary>
	public abstract class TargetApplication : InstalledApplication
	{
		/// <summary>
		/// Called to get current parameters name and value.
		/// </summary>
		/// <returns> returns array of name and values. </returns>
		public abstract NameValueCollection GetParameters();

		/// <summary>
		/// Called to get the current clone of target application parameters to be set
		/// in humaninterface as well as machine data layer
		/// </summary>
		/// <returns>NameValue Collection of target application</returns>
		public abstract NameValueCollection GetCurrentParameters();


		/// <summary>
		/// sets the parameters in target application.
		/// </summary>
		/// <param name="parameters">target application parameters to be set</param>
		/// <returns>true if the parameters is set in the target application.</returns>
		public abstract bool SetParameters(NameValueCollection parameters);

		/// <summary>
		/// Uses empty strings for both base constructor arguments.
		/// </summary>
		internal TargetApplication() : base(string.Empty, string.Empty)
		{
		}

		/// <summary>
		/// Passes the name as both base constructor arguments.
		/// </summary>
		public TargetApplication(string name) : base(name, name)
		{
		}

		/// <summary>
		/// This is a default implementation which always returns "true"
		/// </summary>
		/// <returns>true if the target application is compatible with the given version</returns>
		public virtual bool IsVersionCompatible(string cardPath)
		{
			return true;
		}
	}
}

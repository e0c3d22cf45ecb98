using System.Linq;

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// Represents a pest type and corresponding pest row from the GSS_Pest table
	/// </summary>
	public class Pests
	{
		#region Public Instance Properties
		/// <summary>
		/// int corresponding to the monitor pest ID
		/// </summary>
		public int PestType
		{
			get { return this._pestType; }
			set { this._pestType = value; }
		}

		/// <summary>
		/// id that corresponds to a pest in the GSS_Pest table
		/// </summary>
		public int PestID
		{
			get { return this._pestID; }
			set { this._pestID = value; }
		}
		#endregion
		#region Variables
		private int _pestType;
		private int _pestID;
		#endregion

		/// <summary>
		/// Creates a copy of the Pests
		/// </summary>
		/// <returns>Pests instance</returns>
		public Pests Clone() {
			// PestType and PestID are plain ints, so this copy is complete.
			return new Pests() {
				PestID = PestID,
				PestType = PestType
			};
		}
	}
}

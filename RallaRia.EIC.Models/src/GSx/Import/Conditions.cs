/*
 * Holds five integer IDs describing field conditions and gives them value semantics: Equals
 * compares all five IDs, GetHashCode combines the same five, and Clone copies them into a new
 * instance. Two instances with equal IDs therefore act as one key in a hash-based collection,
 * provided no ID changes while the instance is stored as a key.
 */
namespace RallaRia.EIC.Models.GSx.Import
{
	public class Conditions
	{
		#region Public Instance Properties
		public int CropID
		{
			get { return this._cropID; }
			set { this._cropID = value; }
		}

		public int StageGrowthID
		{
			get { return this._stageGrowthID; }
			set { this._stageGrowthID = value; }
		}

		public int SoilMoistureID
		{
			get { return this._soilMoistureID; }
			set { this._soilMoistureID = value; }
		}

		public int TillageTypeID
		{
			get { return this._tillageTypeID; }
			set { this._tillageTypeID = value; }
		}

		public int ApplicationMethodID
		{
			get { return this._applicationMethodID; }
			set { this._applicationMethodID = value; }
		}
		#endregion

		public override bool Equals(object obj)
		{
			if (object.ReferenceEquals(obj, this))
				return true;
			// The is-check also accepts subclasses of Conditions, and it rejects null before the
			// cast below.
			if (obj == null || !(obj is Conditions))
				return false;

			Conditions cond = (Conditions)obj;
			return
				cond.ApplicationMethodID == this.ApplicationMethodID &&
				cond.CropID == this.CropID &&
				cond.SoilMoistureID == this.SoilMoistureID &&
				cond.StageGrowthID == this.StageGrowthID &&
				cond.TillageTypeID == this.TillageTypeID;
		}

		public override int GetHashCode()
		{
			// XOR of the five values; an int's hash is its own value, so IDs 1, 2, 3, 4 and 5 give
			// 1^2^3^4^5 = 1, and swapping two IDs between properties gives the same hash, which
			// Equals still tells apart.
			int hash =  ApplicationMethodID
				^ CropID.GetHashCode()
				^ SoilMoistureID.GetHashCode()
				^ StageGrowthID.GetHashCode()
				^ TillageTypeID.GetHashCode();

			return hash;
		}

		/// <summary>
		/// Creates a copy of the Conditions
		/// </summary>
		/// <returns>Conditions instance</returns>
		public Conditions Clone()
		{
			return new Conditions() {
				CropID = CropID,
				ApplicationMethodID = ApplicationMethodID,
				SoilMoistureID = SoilMoistureID,
				StageGrowthID = StageGrowthID,
				TillageTypeID = TillageTypeID
			};
		}

		#region Variables
		private int _cropID;
		private int _stageGrowthID;
		private int _soilMoistureID;
		private int _tillageTypeID;
		private int _applicationMethodID;
		#endregion

	}
}

/*
 * IdentityPreserved is a bucket item that records four integer tags linking a farm, field, crop
 * and variety. The properties read and write the fields with no checks, so zero, negative or
 * duplicate tags are all accepted. The parameterless constructor leaves every tag at 0.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for IdentityPreserved.
	/// </summary>
	public class IdentityPreserved : IBucketItem
	{
		#region Constructors

		public IdentityPreserved()
		{
		}

		/// <param name="farmTagId"></param>
		/// <param name="fieldTagId"></param>
		/// <param name="cropTagId"></param>
		/// <param name="varietyTagId"></param>
		public IdentityPreserved(  int farmTagId,  int fieldTagId,  int cropTagId,  int varietyTagId  )
		{
			_farmTagId = farmTagId;
			_fieldTagId = fieldTagId;
			_cropTagId = cropTagId;
			_varietyTagId = varietyTagId;
		}
		#endregion



		#region Properties
		
		public int FarmTagId
		{
			get { return _farmTagId; }
			set { _farmTagId = value; }
		}
		
		public int FieldTagId
		{
			get { return _fieldTagId; }
			set { _fieldTagId = value; }
		}
		
		public int CropTagId
		{
			get { return _cropTagId; }
			set { _cropTagId = value; }
		}
		
		public int VarietyTagId
		{
			get { return _varietyTagId; }
			set { _varietyTagId = value; }
		}
		#endregion



		#region Fields

		private int _farmTagId = 0;
		  
		private int _fieldTagId = 0;
		 
		private int _cropTagId = 0;
		  
		private int _varietyTagId = 0;

		#endregion

		#region IBucketItem Members

		/// <summary>
		/// Returns the runtime type, so a subclass reports its own type rather than
		/// IdentityPreserved.
		/// </summary>
		public Type GetBucketType()
		{
			return this.GetType();
		}

		#endregion
	}
}

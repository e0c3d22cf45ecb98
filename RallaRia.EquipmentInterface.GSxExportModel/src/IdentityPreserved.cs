using System;
using RallaRia.Exceptions;
using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A method for identifying the <see cref="Farm"/> field and <see cref="CropVariety"/>.
	/// </summary>
	public class IdentityPreserved : IBucketItem
	{
		#region Private Member Variables
	
		/// <summary>
		/// These are plain integer tags, not object references; zero is what the default
		/// constructor leaves, and no tag is checked against existing farms, fields, crops or
		/// varieties.
		/// </summary>
		private int _farmTagId;
		private int _fieldTagId;
		private int _cropTagId;
		private int _varietyTagId;
		
		#endregion
        
		#region Public Constructors and Destructors
		/// <summary>
		/// Default constructor.
		/// </summary>
		public IdentityPreserved() 
		{}

		/// <summary>
		/// Constructor allowing each field to be intialized.
		/// </summary>
		/// <param name="farmTagId">The farm tag id.</param>
		/// <param name="fieldTagId">The field tag id.</param>
		/// <param name="cropTagId">The crop tag id.</param>
		/// <param name="varietyTagId">The variety tag id.</param>
		public IdentityPreserved(int farmTagId, int fieldTagId, int cropTagId, int varietyTagId)
		{
			// Values are stored as given with no range or existence check.
			_farmTagId = farmTagId;
			_fieldTagId = fieldTagId;
			_cropTagId = cropTagId;
			_varietyTagId = varietyTagId;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the <see cref="Farm"/> tag id that is paired with this <see cref="IdentityPreserved"/>.
		/// </summary>
		public int FarmTagId 
		{
			get { return _farmTagId; }
			set { _farmTagId = value; }
		}

		/// <summary>
		/// Gets and sets the <see cref="Field"/> tag paired with this <see cref="IdentityPreserved"/>.
		/// </summary>
		public int FieldTagId 
		{
			get { return _fieldTagId; }
			set { _fieldTagId = value; }
		}

		/// <summary>
		/// Gets and sets the <see cref="Crop"/> tag paired with this <see cref="IdentityPreserved"/>.
		/// </summary>
		public int CropTagId 
		{
			get { return _cropTagId; }
			set { _cropTagId = value; }
		}

		/// <summary>
		/// Gets and sets the <see cref="CropVariety"/> tag paired with this <see cref="IdentityPreserved"/>.
		/// </summary>
		public int VarietyTagId 
		{
			get { return _varietyTagId; }
			set { _varietyTagId = value; }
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

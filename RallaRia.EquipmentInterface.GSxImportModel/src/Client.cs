using System.Collections.Generic;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxImportModel
{
	/// <summary>
	/// The client entity
	/// </summary>
	public class Client : TaggedEntity 
	{
		GsxImportModelRoot _root;
		/// <summary>
		/// Creates a client belonging to the given root.
		/// </summary>
		public Client(GsxImportModelRoot root)
		{
			// The root is stored but this constructor does not add the client to the root;
			// AddClient must be called separately.
			this._root = root;
		}

		private List<Farm> _farms = new List<Farm>();

		private string _name = string.Empty;

		/// <summary>
		/// The client name 
		/// </summary>
		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}


		/// <summary>
		/// The farms belonging to this client.
		/// </summary>
		public List<Farm> Farm
		{
			get 
			{
				return _farms;
			}
		}

		/// <summary>
		/// Returns the root object this client belongs to.
		/// </summary>
		public GsxImportModelRoot Root
		{
			get
			{
				return _root;
			}
		}
		
		/// <summary>
		/// Clear the farms of this client
		/// </summary>
		public void Clear()
		{
            // Each farm is cleared before the list is emptied, so the whole field and season tree
            // below it is cleared too.
            foreach (Farm farm in this.Farm)
            {
                farm.Clear();
            }
			this.Farm.Clear();
		}

        /// <summary>
        /// Adds a farm to a client
        /// </summary>
        /// <param name="farm">A farm entity</param>
        public void AddFarm(Farm farm)
        {
            if (farm == null)
            {
                ExceptionManager.Throw(new System.ArgumentNullException(Strings.Farm));
            }

            // Duplicate detection uses Equals. A farm's tag is compared against the farms already
            // stored, whose parent is this client, while the new farm's parent may not be set yet.
            if (!_farms.Contains(farm))
            {
                _farms.Add(farm);
            }
            // The parent is set even when the farm was skipped as a duplicate, so an equal farm
            // that was not stored still gets this client as its parent.
            farm.SetParent(this);
        }
	}
}

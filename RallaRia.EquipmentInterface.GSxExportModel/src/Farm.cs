using System;
using RallaRia.Exceptions;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A farm.
	/// </summary>
	public class Farm : BaseInfo
	{
		#region Private Member Variables
		private Client _client;
		private FieldCollection _fieldCollection = new FieldCollection();
		#endregion

		#region Public Constructors And Destructor
		/// <summary>
		/// Constructor taking the owning <see cref="Client"/>. 
		/// </summary>
		public Farm(Client client) 
		{
			// A farm must always have an owning client; both constructors and the setter enforce
			// this.
			if (client == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Client));
			}

			// Only the reference is stored; the farm is not added to the client's FarmCollection
			// here, so the caller must do that.
			_client = client;
		}

		/// <summary>
		/// Constructor allowing the setting of all public member variables.  
		/// </summary>
		/// <param name="client">The <see cref="Client"/> who owns this <see cref="Farm"/>.</param>
		/// <param name="tag">An integer who value is always unique to this <see cref="Client"/>.</param>
		/// <param name="displayName">A short farm name.</param>
		/// <param name="longName">A long farm name.</param>
		public Farm(Client client, int tag, string displayName, string longName) : base(tag, displayName, longName)
		{
			if (client == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Client));
			}

			_client = client;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the collection of <see cref="Field"/> objects within this <see cref="Farm"/>.
		/// </summary>
		public FieldCollection FieldCollection {get {return _fieldCollection;} }

		/// <summary>
		/// Gets and sets the <see cref="Client"/> who owns this <see cref="Farm"/>.
		/// </summary>
		public Client Client
		{
			get { return _client; }
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Client));
				}

				_client = value;
			}
		}
		#endregion
	}
}

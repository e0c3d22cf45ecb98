/*
 * Farm holds a required back-reference to its Client and owns a FieldCollection of its fields.
 * Both constructors and the Client setter reject null, so a Farm never exists without an owner.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for Farm.
	/// </summary>
	public class Farm : BaseInfo
	{
		#region Constructors

		/// <param name="client"></param>
		public Farm(Client client)
		{
			// Only the reference is stored here. The farm is not added to client.FarmCollection,
			// so the caller has to add it there separately.
			if( client == null )
			{
				throw new ArgumentNullException( Models.Client );
			}
			_client = client;
		}

		/// <param name="client"></param>
		/// <param name="tag"></param>
		/// <param name="displayName"></param>
		/// <param name="longName"></param>
		public Farm(  Client client,  int tag,  string displayName,  string longName  ) : base( tag, displayName, longName )
		{
			if( client == null )
			{
				throw new ArgumentNullException( Models.Client );
			}
			_client = client;
		}
		#endregion



		#region Properties
		
		public FieldCollection FieldCollection
		{
			get { return _fieldCollection; }
		}
		
		public Client Client
		{
			get { return _client; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.Client );
				}
				_client = value;
			}
		}
		
		#endregion



		#region Fields

		private Client _client;

		private FieldCollection _fieldCollection = new FieldCollection();

		#endregion
	}
}

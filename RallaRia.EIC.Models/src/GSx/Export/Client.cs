/*
 * Client is a bucket item carrying the base tag and names, and it owns the FarmCollection that
 * holds its Farm objects.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;

	using JDC = RallaRia.Utilities.StringValidation;

	/// <summary>
	/// Summary description for Client.
	/// </summary>
	public class Client : BaseInfo, IBucketItem
	{
		#region Constructors

		public Client()
		{
		}

		/// <param name="tag"></param>
		/// <param name="displayName"></param>
		/// <param name="longName"></param>
		public Client( int tag,  string displayName,  string longName  ) : base( tag, displayName, longName )
		{
		}
		#endregion



		#region Properties
		
		/// <summary>
		/// The collection is created with the client and the property has no setter, so callers add
		/// and remove farms in place rather than replacing the list.
		/// </summary>
		public FarmCollection FarmCollection
		{
			get { return _farmCollection; }
		}
		
		#endregion



		#region Fields

		private FarmCollection _farmCollection = new FarmCollection();

		#endregion

		#region IBucketItem Members

		public Type GetBucketType()
		{
            return this.GetType();
		}

		#endregion
	}
}

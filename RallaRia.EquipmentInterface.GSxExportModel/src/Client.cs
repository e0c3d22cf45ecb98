using RallaRia.EquipmentInterface.Domain;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A business client and <see cref="Farm"/> owner.
	/// </summary>
	public class Client : BaseInfo, IBucketItem
	{
		#region Private Member Variables
		/// <summary>
		/// Farms are owned by the client; the collection is created once and exposed read-only, so
		/// callers add to it rather than replace it.
		/// </summary>
		private FarmCollection _farmCollection = new FarmCollection();
		#endregion

		#region Public Constructors and Destructors
		/// <summary>
		/// Default constructor. 
		/// </summary>
		public Client()
		{
		}

		/// <summary>
		/// Constructor allowing the setting of all public member variables.  
		/// </summary>
		/// <param name="tag">An integer who value is always unique to this client.</param>
		/// <param name="displayName">A short client name.</param>
		/// <param name="longName">A long client name.</param>
		public Client(int tag, string displayName, string longName) : base(tag, displayName, longName)
		{
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets the collection of <see cref="Farm"/> objects within this <see cref="Client"/>.
		/// </summary>
		public FarmCollection FarmCollection {get {return _farmCollection;} }
		#endregion

		#region IBucketItem Members

		/// <summary>
		/// Returns the .NET type used to bin bucket items together in an <see cref="EicDataModelRoot"/>.
		/// </summary>
		/// <returns>The .NET type used to bucket this item.</returns>
		public System.Type GetBucketType()
		{
			// Each item buckets by its own runtime type, so a subclass would land in a separate
			// bucket from Client.
			return GetType();
		}

		#endregion
	}
}

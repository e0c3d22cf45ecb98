/*
 * Defines an abstract unit of measure that carries a name, label, plural, domain ID and
 * representation, and leaves value conversion to each subclass's ConvertTo. Each unit keeps a
 * hashtable of the unit systems it belongs to, keyed by system domain ID, and exposes it through a
 * nested collection whose Add also registers the unit in that system's own unit list, so both
 * sides stay linked. Serialization writes only the domain ID and substitutes a helper type, which
 * on deserialization looks the ID up in the UnitSystemManager singleton, so the graph ends up
 * pointing at the shared registered unit.
 */
using System;
using System.Text;
using System.Collections;

using System.Runtime.Serialization;
using System.Security.Permissions;

namespace RallaRia.UnitSystem
{
	[Serializable]
	public abstract class UnitOfMeasure : ISerializable
	{
		#region Foward Declarations
		/// <summary>
		/// Holds no items of its own: every member reads or changes the parent unit's
		/// _unitOfMeasureSystems hashtable.
		/// </summary>
		[Serializable]
		public class UnitOfMeasureSystemCollection : ICollection
		{
			#region Constructors
			internal UnitOfMeasureSystemCollection(UnitOfMeasure unitOfMeasureParent)
			{
				if (unitOfMeasureParent == null)
					throw new ArgumentNullException("unitOfMeasureParent", "UnitOfMeasure.UnitOfMeasureSystemCollection");

				_unitOfMeasureParent = unitOfMeasureParent;
			}
			#endregion

			#region ICollection Implementation
			public bool IsSynchronized
			{
				get
				{
					return _unitOfMeasureParent._unitOfMeasureSystems.IsSynchronized;
				}
			}

			public int Count
			{
				get
				{
					int count;
					// Locks on the hashtable's SyncRoot, the same object every other member of
					// this collection locks on.
					lock (SyncRoot)
					{
						count = _unitOfMeasureParent._unitOfMeasureSystems.Values.Count;
					}
					return count;
				}
			}

			public void CopyTo(Array array, int index)
			{

				lock (SyncRoot)
				{
					_unitOfMeasureParent._unitOfMeasureSystems.Values.CopyTo(array, index);
				}
			}

			public object SyncRoot
			{
				get
				{
					return _unitOfMeasureParent._unitOfMeasureSystems.SyncRoot;
				}
			}

			public IEnumerator GetEnumerator()
			{
				IEnumerator enumerator;
				lock (SyncRoot)
				{
					enumerator = _unitOfMeasureParent._unitOfMeasureSystems.Values.GetEnumerator();
				}
				return enumerator;
			}
			#endregion

			#region Methods
			/// <summary>
			/// Return true if the collection contains the UnitOfMeasureSystem
			/// </summary>
			/// <param name="value"></param>
			/// <returns></returns>
			public bool Contains(UnitOfMeasureSystem value)
			{
				if (value == null)
					throw new ArgumentNullException("value", "UnitOfMeasure.UnitOfMeasureSystemCollection.Contains()");

				bool retValue;
				lock (SyncRoot)
				{
					// Membership is by DomainID, so a different system object with the same
					// DomainID counts as contained.
					retValue = _unitOfMeasureParent._unitOfMeasureSystems.ContainsKey(value.DomainID);
				}
				return retValue;
			}
			#endregion

			#region InternalMethods
			/// <summary>
			/// Add unitOfMeasureSystems to the internal collection, but only worry about this parent based on the system.
			/// Add the child to the unit of measure system.
			/// </summary>
			/// <param name="unitOfMeasureSystem"></param>
			internal void Add(UnitOfMeasureSystem unitOfMeasureSystem)
			{
				if (unitOfMeasureSystem == null)
					throw new ArgumentNullException("unitOfMeasureSystem", "UnitOfMeasure.UnitOfMeasureSystemCollection.Add()");

				lock (SyncRoot)
				{
					// Both checks make Add idempotent, so a second call for the same system adds
					// nothing on either side, and Hashtable.Add is never reached with a duplicate
					// key.
					if (false == _unitOfMeasureParent._unitOfMeasureSystems.Contains(unitOfMeasureSystem.DomainID))
						_unitOfMeasureParent._unitOfMeasureSystems.Add(unitOfMeasureSystem.DomainID, unitOfMeasureSystem);
					if (false == unitOfMeasureSystem.UnitOfMeasures.Contains(_unitOfMeasureParent))
						unitOfMeasureSystem.UnitOfMeasures.Add(_unitOfMeasureParent);
				}
			}
			#endregion
	
			#region Private Member Variables
			private readonly UnitOfMeasure _unitOfMeasureParent;
			#endregion
		}
		#endregion
		#region Constructors
		private UnitOfMeasure()
		{
			_unitSystem = null;
		}

		protected UnitOfMeasure(UnitSystemManager unitSystem,
			UnitRepresentation unitRepresentation,
			string label, string name, string domainID, string plural)
		{
			if (unitSystem == null)
				throw new ArgumentNullException("unitSystem");
			if (unitRepresentation == null)
				throw new ArgumentNullException("unitRepresentation");
			// Label, name and domain ID must be non-empty; the plural is not checked and may be
			// null or empty.
			if (string.IsNullOrEmpty(label))
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "label"));
			if (string.IsNullOrEmpty(name))
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "name"));
			if (string.IsNullOrEmpty(domainID))
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "domainID"));

			_unitSystem = unitSystem;
			_unitRepresentation = unitRepresentation;
			_label = label;
			_name = name;
			_domainID = domainID;
			_plural = plural;

			// Created last, after every field is set, because the collection keeps a reference to
			// this unit as its parent.
			UnitOfMeasureSystems = new UnitOfMeasureSystemCollection(this);
		}
		#endregion

		#region Public Properties
		public UnitSystemManager UnitSystemManager
		{
			get { return _unitSystem; }
		}

		public string Name
		{
			get { return _name; }
		}
		public string PluralName
		{
			get { return _plural; }
		}
		public string Label
		{
			get { return _label; }
		}
		public string DomainID
		{
			get { return _domainID; }
		}
		public UnitRepresentation UnitRepresentation
		{
			get { return _unitRepresentation; }
		}
		public UnitType UnitType
		{
			get { return _unitRepresentation.UnitType; }
		}
		#endregion

		#region Methods
		public bool IsSameUnitType(UnitOfMeasure unitOfMeasure)
		{
			// The argument must be non-null, since its representation is read directly.
			return this._unitRepresentation.IsSameUnitType(unitOfMeasure._unitRepresentation);
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			return Name;
		}
		#endregion

		#region Public Fields
		public UnitOfMeasureSystemCollection UnitOfMeasureSystems;
		#endregion

		#region ISerializable Implementation
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public void GetObjectData(SerializationInfo info,
			StreamingContext context)
		{
			// Only the domain ID is written; SetType makes the formatter build a
			// UnitOfMeasureSerializer instead of a unit when reading it back.
			info.AddValue("domainID", _domainID);
   		    info.SetType(typeof(UnitOfMeasureSerializer));
		}

		#endregion

		#region Abstract Methods
		/// <summary>
		/// Returns source, given in this unit, expressed in the target unit; LWNumber relies on
		/// this for every conversion.
		/// </summary>
		public abstract double ConvertTo(UnitOfMeasure target, double source);
		#endregion

		#region Member Variables
		private string _name;
		private string _label;
		private string _domainID;
		private UnitRepresentation _unitRepresentation;
		[NonSerialized]
		private UnitSystemManager _unitSystem;
		/// <summary>
		/// Keyed by each system's DomainID, with the system object as value.
		/// </summary>
		private System.Collections.Hashtable _unitOfMeasureSystems = new System.Collections.Hashtable(16);
		private string _plural;
		#endregion
	}

	#region UnitOfMeasureSerializer Class
	
	[Serializable]
	[SecurityPermissionAttribute(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	internal sealed class UnitOfMeasureSerializer:IObjectReference, ISerializable 
	{
		#region Private Member Variables
		private string _domainID;
		#endregion

		#region Private Constructor
		private UnitOfMeasureSerializer(SerializationInfo info,
			StreamingContext context)
		{
			// The key must match the "domainID" name written by UnitOfMeasure.GetObjectData.
			_domainID = info.GetString("domainID");
		}
		#endregion

		#region Public Methods
		public Object GetRealObject(StreamingContext context)
		{			
			// The deserialized reference becomes the unit registered under this ID, so that unit
			// must already be loaded in the singleton manager.
			return UnitSystemManager.Instance.UnitOfMeasures[_domainID]; 
		}

		public void GetObjectData(SerializationInfo info,
			StreamingContext context)
		{
            // Do nothing since this data is not needed in the graph, this data can be serialized, but we
            // choose not to serialize it.
		}

		#endregion
	}
	#endregion
}

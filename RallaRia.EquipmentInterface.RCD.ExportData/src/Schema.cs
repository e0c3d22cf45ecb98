using System;
using System.Collections;
using System.Xml;
using System.Xml.XPath;
using System.Globalization;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.Utilities;
using RallaRia.UnitSystem;
using RallaRia.EquipmentInterface.RCD.Common;

namespace RallaRia.EquipmentInterface.RCD.ExportData
{
	#region ---------- Implement Model ----------

	#region Class ImplementModelCollection

	/// <summary>
	/// Typed growable list of ImplementModel backed by an array. Slots from Count up to Capacity
	/// are always kept null. Every change bumps _version so that live enumerators fail fast.
	/// </summary>
	[Serializable()]
	public class ImplementModelCollection: IList, ICloneable
	{
		#region Constructors

		public ImplementModelCollection()
		{
			_array = new ImplementModel[_defaultCapacity];
		}

		public ImplementModelCollection(int capacity)
		{
			if (capacity < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("capacity", capacity, "Argument cannot be negative."));
			
			_array = new ImplementModel[capacity];
		}

		public ImplementModelCollection(ImplementModelCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			
			// The array is sized exactly to the source. An empty source gives a zero-length array,
			// which EnsureCapacity later grows to 16.
			_array = new ImplementModel[collection.Count];
			AddRange(collection);
		}

		public ImplementModelCollection(ImplementModel[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));
			
			_array = new ImplementModel[array.Length];
			AddRange(array);
		}
		#endregion

		#region Fields
		private const int _defaultCapacity = 16;

		private ImplementModel[] _array;
		private int _count;
		private int _version;
		#endregion

		#region Properties

		protected virtual ImplementModel[] InnerArray
		{
			get { return _array; }
		}

		public virtual int Capacity
		{
			get
			{
				return _array.Length;
			}
			set
			{
				// Setting the capacity to its current value does nothing; a value below Count
				// throws.
				if (value == _array.Length)
					return;
				
				if (value < _count)
					ExceptionManager.Throw(new ArgumentOutOfRangeException("Capacity", value, "Value cannot be less than Count."));
				
				// Setting the capacity to zero allocates the default 16 slots rather than an empty
				// array. This is allowed only when Count is 0.
				if (value == 0)
				{
					_array = new ImplementModel[_defaultCapacity];
					return;
				}
				
				ImplementModel[] array = new ImplementModel[value];
				Array.Copy(_array, array, _count);
				_array = array;
			}
		}

		public virtual int Count
		{
			get { return _count; }
		}

		public virtual bool IsFixedSize
		{
			get { return false; }
		}

		public virtual bool IsReadOnly
		{
			get { return false; }
		}

		public virtual bool IsSynchronized
		{
			get { return false; }
		}

		public virtual ImplementModel this[int index]
		{
			get
			{
				ValidateIndex(index);
				return _array[index];
			}
			set
			{
				ValidateIndex(index);
				++_version;
				_array[index] = value;
			}
		}

		object IList.this[int index]
		{
			get { return this[index]; }
			// A value that is not an ImplementModel is stored as null instead of throwing.
			set { this[index] = value as ImplementModel; }
		}

		public virtual object SyncRoot
		{
			get { return this; }
		}
		#endregion

		#region Methods

		public virtual int Add(ImplementModel value)
		{
			// Growth doubles the capacity, so a full 16-slot array grows to 32.
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			
			++_version;
			_array[_count] = value;
			// Returns the index of the new item, which is the old Count.
			return _count++;
		}

		
		int IList.Add(object value)
		{
			return Add(value as ImplementModel);
		}

		public virtual void AddRange(ImplementModelCollection collection)
		{
			if (collection == null)
				ExceptionManager.Throw(new ArgumentNullException("collection"));
			
			if (collection.Count == 0)
				return;
			
			if (_count + collection.Count > _array.Length)
				EnsureCapacity(_count + collection.Count);
			
			++_version;
			// InnerArray may be longer than the source's Count, so only Count items are copied.
			Array.Copy(collection.InnerArray, 0, _array, _count, collection.Count);
			_count += collection.Count;
		}

		public virtual void AddRange(ImplementModel[] array)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));
			
			if (array.Length == 0)
				return;
			
			if (_count + array.Length > _array.Length)
				EnsureCapacity(_count + array.Length);
			
			++_version;
			Array.Copy(array, 0, _array, _count, array.Length);
			_count += array.Length;
		}

		/// <summary>
		/// The result is meaningful only when the items are sorted in the order their default
		/// comparer uses.
		/// </summary>
		public virtual int BinarySearch(ImplementModel value)
		{
			return Array.BinarySearch(_array, 0, _count, value);
		}

		public virtual void Clear()
		{
			if (_count == 0)
				return;
			
			++_version;
			Array.Clear(_array, 0, _count);
			_count = 0;
		}

		public virtual object Clone()
		{
			// Shallow copy: the clone shares the ImplementModel instances. Its capacity equals
			// Count, with 16 used when Count is 0.
			ImplementModelCollection collection = new ImplementModelCollection(_count);
			Array.Copy(_array, 0, collection._array, 0, _count);
			collection._count = _count;
			// The clone copies the version number, but enumerators are tied to one instance, so
			// the two never affect each other.
			collection._version = _version;
			return collection;
		}

		public bool Contains(ImplementModel value)
		{
			return (IndexOf(value) >= 0);
		}

		bool IList.Contains(object value)
		{
			return Contains(value as ImplementModel);
		}

		public virtual void CopyTo(ImplementModel[] array)
		{
			CheckTargetArray(array, 0);
			Array.Copy(_array, array, _count);
		}

		public virtual void CopyTo(ImplementModel[] array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		void ICollection.CopyTo(Array array, int arrayIndex)
		{
			CheckTargetArray(array, arrayIndex);
			Array.Copy(_array, 0, array, arrayIndex, _count);
		}

		
		public virtual IEnumerator GetEnumerator()
		{
			return new Enumerator(this);
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		public virtual int IndexOf(ImplementModel value)
		{
			return Array.IndexOf(_array, value, 0, _count);
		}

		int IList.IndexOf(object value)
		{
			return IndexOf(value as ImplementModel);
		}

		public virtual void Insert(int index, ImplementModel value)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			
			if (index > _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot exceed Count."));
			
			if (_count == _array.Length)
				EnsureCapacity(_count + 1);
			
			++_version;
			
			// Items from index onward shift up one slot; inserting at index == Count appends.
			if (index < _count)
				Array.Copy(_array, index, _array, index + 1, _count - index);
			
			_array[index] = value;
			_count++;
		}

		void IList.Insert(int index, object value)
		{
			Insert(index, value as ImplementModel);
		}

		public virtual void Remove(ImplementModel value)
		{
			int index = IndexOf(value);
			
			if (index >= 0)
				RemoveAt(index);
		}

		void IList.Remove(object value)
		{
			// Unlike the other IList members, this cast throws for a non-ImplementModel value.
			Remove((ImplementModel)value);
		}

		public virtual void RemoveAt(int index)
		{
			ValidateIndex(index);
			++_version;
			
			// Count is decremented first, so _count - index is the number of items after the
			// removed one. For example, with 5 items, removing index 1 leaves _count at 4 and
			// moves 3 items.
			if (index < --_count)
				Array.Copy(_array, index + 1, _array, index, _count - index);
			
			// Clears the vacated last slot so the array holds no stale reference.
			_array[_count] = null;
		}

		public virtual void RemoveRange(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			if (count == 0)
				return;
			
			++_version;
			_count -= count;
			
			if (index < _count)
				Array.Copy(_array, index + count, _array, index, _count - index);
			
			// Nulls the count slots freed at the end after the shift.
			Array.Clear(_array, _count, count);
		}

		public virtual void Reverse()
		{
			if (_count <= 1)
				return;
			
			++_version;
			Array.Reverse(_array, 0, _count);
		}

		public virtual void Reverse(int index, int count)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Reverse(_array, index, count);
		}

		public virtual void Sort()
		{
			if (_count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, 0, _count);
		}

		public virtual void Sort(IComparer comparer)
		{
			if (_count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, 0, _count, comparer);
		}

		public virtual void Sort(int index, int count, IComparer comparer)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			if (count < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("count", count, "Argument cannot be negative."));
			
			if (index + count > _count)
				ExceptionManager.Throw(new ArgumentException("Arguments denote invalid range of elements."));
			
			if (count <= 1 || _count <= 1)
				return;
			
			++_version;
			Array.Sort(_array, index, count, comparer);
		}

		public virtual ImplementModel[] ToArray()
		{
			ImplementModel[] array = new ImplementModel[_count];
			Array.Copy(_array, array, _count);
			return array;
		}

		public virtual void TrimToSize()
		{
			// Capacity 0 is turned into 16, so trimming an empty list still leaves 16 slots.
			Capacity = _count;
		}                

		void CheckEnumIndex(int index)
		{
			if (index < 0 || index >= _count)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator is not on a collection element."));
		}

		void CheckEnumVersion(int version)
		{
			if (version != _version)
				ExceptionManager.Throw(new InvalidOperationException("Enumerator invalidated by modification to collection."));
		}

		void CheckTargetArray(Array array, int arrayIndex)
		{
			if (array == null)
				ExceptionManager.Throw(new ArgumentNullException("array"));

			if (array.Rank > 1)
				ExceptionManager.Throw(new ArgumentException("Argument cannot be multidimensional.", "array"));

			if (arrayIndex < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("arrayIndex", arrayIndex, "Argument cannot be negative."));

			// An index equal to the length passes; the space check below covers any items.
			if (arrayIndex > array.Length)
				ExceptionManager.Throw(new ArgumentException("Argument must be less than array length.", "arrayIndex"));

			if (_count > array.Length - arrayIndex)
				ExceptionManager.Throw(new ArgumentException("Argument section must be large enough for collection.", "array"));
		}

		void EnsureCapacity(int minimum)
		{
			// An empty backing array grows to 16; otherwise it doubles. If the demand is larger,
			// the requested minimum is used, for example AddRange of 40 items into 16 slots gives
			// 40.
			int capacity = _array.Length == 0 ? _defaultCapacity : _array.Length * 2;
			
			if (capacity < minimum)
				capacity = minimum;
			
			Capacity = capacity;
		}

		void ValidateIndex(int index)
		{
			if (index < 0)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument cannot be negative."));
			
			if (index >= _count)
				ExceptionManager.Throw(new ArgumentOutOfRangeException("index", index, "Argument must be less than Count."));
		}

		#endregion

		#region Class Enumerator

		[Serializable()]
		private sealed class Enumerator: IEnumerator
		{
			#region Constructors
			/// <summary>
			/// The version is captured at creation, and any later change to the collection makes
			/// MoveNext, Reset and Current throw.
			/// </summary>
			internal Enumerator(ImplementModelCollection collection)
			{
				_collection = collection;
				_version = collection._version;
				// Starts before the first item; Current throws until MoveNext has returned true.
				_index = -1;
			}

			#endregion

			#region Properties

			public ImplementModel Current
			{
				get
				{
					_collection.CheckEnumIndex(_index);
					_collection.CheckEnumVersion(_version);
					return _collection[_index];
				}
			}

			object IEnumerator.Current
			{
				get { return Current; }
			}

			#endregion

			#region Methods

			public bool MoveNext()
			{
				_collection.CheckEnumVersion(_version);
				return (++_index < _collection.Count);
			}

			public void Reset()
			{
				_collection.CheckEnumVersion(_version);
				_index = -1;
			}

			#endregion

			#region Fields

			private readonly ImplementModelCollection _collection;
			private readonly int _version;
			private int _index;
			#endregion

		}

		#endregion
	}

	#endregion

	#endregion

	#region Class Participant

	/// <summary>
	/// Represents a company that assists with a work order (i.e. Service Providers)
	/// </summary>
	[Serializable()]
	public class Participant: StateNamedEntityReplication, ICustomSerializable, IValidate
	{
		#region Parent Property
		private Setup _schemaParent;

		/// <summary>
		/// Gets or sets the <see cref="Setup"/> that contains the objects used by this Participant.
		/// </summary>
		public Setup SchemaParent
		{
			get { return _schemaParent;}
			set 
			{
				ParamUtils.AuditObjectNull("SchemaParent",value);
				_schemaParent = value;
			}
		}
		#endregion

		#region Constructors
		public Participant()
		{}

		public Participant(string name, DateTime lastModified,  System.Guid sourceNode, bool active):
			base(name, lastModified, sourceNode, active)
		{}

		public Participant(string name, System.Guid erid, DateTime lastModified,  System.Guid sourceNode, bool active):
			base(name, erid, lastModified, sourceNode, active)
		{}
		#endregion

		#region ICustomSerializable Members

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			base.Serialize( xmlWriter, versionInfo);
		}

		/// <summary>
		/// DeSerializes the current participant object.
		/// Assums the navigator has moved into the Participant element.
		/// </summary>
		/// <param name="xpathNavigator">
		/// An <see cref="XPathNavigator"/> used to navigate the document.
		/// While the traversal methods change the position of the navigator, the post condition of the method is that the XPathNavigator
		/// restores itself to its original position before being called.
		/// </param>
		/// <param name="versionInfo">
		/// An <see cref="VersionInfo"/> version number.
		/// </param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion 

		#region IValidate Members

		/// <summary>
		/// Validates the current Participant object.
		/// Verifies all data contained in this object is correct.
		/// It creates its own ValidationMessages object.
		/// </summary>
		public ArrayList Validate()
		{
			// Validate the object
			ArrayList validationMessages = new ArrayList();
			base.Validate(validationMessages);
			return validationMessages;
		}

		/// <summary>
		/// Validates the current Participant object.
		/// Verifies all data contained in this object is correct.
		/// Messages are added to an existing Validation Messages object.
		/// </summary>
		/// <param name="validationMessages"></param>
		public void Validate(ArrayList validationMessages)
		{
			// Messages from a fresh Validate() run are appended to the caller's list; the list
			// must not be null.
			validationMessages.AddRange(Validate());
		}
		#endregion  
	}
	#endregion

	#region Class Client

	[Serializable()]
	public class Client:Participant, ICustomSerializable, IValidate
	{
		#region Constructors
		public Client()
		{}

		public Client(string name, DateTime lastModified,  System.Guid sourceNode, bool active):
			base(name, lastModified, sourceNode, active)
		{}

		public Client(string name, System.Guid erid, DateTime lastModified,  System.Guid sourceNode, bool active):
			base(name, erid, lastModified, sourceNode, active)
		{}
		#endregion

		#region ICustomSerializable Members

		/// <summary>
		/// Hides Participant.Serialize with "new", so the Client element wrapper is written only
		/// when the call is made through a Client-typed reference.
		/// </summary>
		public new void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			// Client wraps the Participant content in its own element; Participant.Serialize
			// writes no wrapper element.
			xmlWriter.WriteStartElement("Client", Strings.RCDNamespace);
			base.Serialize( xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// DeSerializes the current client object.
		/// Assums the navigator has moved into the Client element.
		/// </summary>
		/// <param name="xpathNavigator">
		/// An <see cref="XPathNavigator"/> used to navigate the document.
		/// While the traversal methods change the position of the navigator, the post condition of the method is that the XPathNavigator
		/// restores itself to its original position before being called.
		/// </param>
		/// <param name="versionInfo">
		/// An <see cref="VersionInfo"/> version number.
		/// </param>
		public new void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion 

		#region IValidate Members

		/// <summary>
		/// Validates the current Client object.
		/// Verifies all data contained in this object is correct.
		/// It creates its own ValidationMessages object.
		/// </summary>
		public new ArrayList Validate()
		{
			// Validate the object
			ArrayList validationMessages = new ArrayList();
			base.Validate(validationMessages);
			return validationMessages;
		}

		/// <summary>
		/// Validates the current Client object.
		/// Verifies all data contained in this object is correct.
		/// Messages are added to an existing Validation Messages object.
		/// </summary>
		/// <param name="validationMessages"></param>
		public new void Validate(ArrayList validationMessages)
		{
			// Calls Client.Validate(), so messages are gathered once and appended to the caller's
			// list.
			validationMessages.AddRange( Validate());
		}
		#endregion  
	}
	#endregion

	#region Class Operation
	/// <summary>
	/// Represents an operation as is described in the RCD Dictionary
	/// </summary>
	[Serializable()]
	public class Operation: LocalEntity, ICustomSerializable, IValidate
	{
		#region Parent Property
		TaskBase _schemaParent;

		/// <summary>
		/// Gets or sets the <see cref="TaskBase"/> that contains the objects used by this Operation.
		/// </summary>
		public TaskBase SchemaParent
		{
			get { return _schemaParent;}
			set
			{
				ParamUtils.AuditObjectNull("SchemaParent",value);
				_schemaParent = value;
			}
		}
 		#endregion

		#region OperationClass Property
		DefinedTypeValue _operationClass;

		/// <summary>
		/// Gets or sets the operation class.
		/// </summary>
		public DefinedTypeValue OperationClass
		{
			get { return _operationClass;}
			set
			{
				ParamUtils.AuditObjectNull("OperationClass",value);
				_operationClass = value;
			}
		}
		#endregion

		#region Product Property
		CropInput _product;

		/// <summary>
		/// Gets or sets the crop input.
		/// </summary>
		public CropInput Product
		{
			get { return _product;}
			set { _product = value;}
		}
		#endregion

		#region OperationInfoCollection Property

		OperationalInfoCollection _operationalInfo = new OperationalInfoCollection();

		/// <summary>
		/// Gets the collection of OperationInfo objects
		/// </summary>
		public OperationalInfoCollection OperationalInfoCollection
		{
			get{return _operationalInfo;}
		}
		#endregion

		#region OperationGroupId Property

		/// <summary>
		/// -1 is the "no group" value; Serialize omits the attribute and DeSerialize keeps -1 when
		/// it is absent.
		/// </summary>
		int _operationGroupId = -1;

		/// <summary>
		/// Gets or sets the operation group ID.
		/// </summary>
        public int OperationGroupId
        {
            get { return _operationGroupId; }
            set { _operationGroupId = value; }
        }
 		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of Operation
		/// </summary>
		public Operation()
		{}

		/// <summary>
		/// Initializes a new instance of Operation and sets the id, operation class, and product use.
		/// </summary>
		public Operation (int id, DefinedTypeValue operationClass, CropInput product):
			base (id)
		{
			OperationClass	= operationClass;
			Product			= product;
		}

		/// <summary>
		/// Initializes a new instance of Operation and sets the id, operation class, operation group id, and product use.
		/// </summary>
		public Operation (int id, DefinedTypeValue operationClass, CropInput product, int operationGroupId):
			base (id)
		{
			OperationClass	= operationClass;
			OperationGroupId = operationGroupId;
			Product			= product;
		}

		#endregion

		#region ICustomSerializable Members

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement( "Operation", Strings.RCDNamespace);

			//<Operation>
			base.Serialize( xmlWriter, versionInfo);

			// -1 means no group, so the attribute is written only when a group ID was set.
			// DeSerialize restores -1 when the attribute is missing, which keeps the round trip
			// symmetric.
			if (_operationGroupId != -1)
			{
				// Written with invariant number formatting so the text does not depend on the
				// current culture.
				RcdSerialize.WriteAttribute(xmlWriter, "operationGroupID", _operationGroupId.ToString(CultureInfo.InvariantCulture.NumberFormat));
			}

			RcdSerialize.WriteDTElement( xmlWriter, Strings.dtOperationClass, _operationClass);
			foreach(OperationalInfo operationInfo in this.OperationalInfoCollection)
			{
				operationInfo.Serialize( xmlWriter, versionInfo);
			}

			// ProductUse is written only as a reference by ERID in braced "B" format; the product
			// itself is not written here.
			if(this.Product != null)
			{
				xmlWriter.WriteStartElement( "ProductUse", Strings.RCDNamespace);
				xmlWriter.WriteStartElement( Strings.ProductRef, Strings.RCDNamespace);
				RcdSerialize.WriteAttribute( xmlWriter, "eridRef", this.Product.Erid.ToString("B"));
				//</ProductRef>
				xmlWriter.WriteEndElement();
				//</ProductUse>
				xmlWriter.WriteEndElement();
			}
			//</Operation>
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// DeSerializes the current operation object.
		/// Assums the navigator has moved into the Operation element.
		/// </summary>
		/// <param name="xpathNavigator">
		/// An <see cref="XPathNavigator"/> used to navigate the document.
		/// While the traversal methods change the position of the navigator, the post condition of the method is that the XPathNavigator
		/// restores itself to its original position before being called.
		/// </param>
		/// <param name="versionInfo">
		/// An <see cref="VersionInfo"/> version number.
		/// </param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			//Call the base members DeSerializable member
			base.DeSerialize(xpathNavigator, versionInfo);

			// GetAttribute returns an empty string when the attribute is absent, and the group ID
			// then stays at -1. A present value must parse as an integer or Convert.ToInt32
			// throws.
			string operationGroupID = xpathNavigator.GetAttribute("operationGroupID", string.Empty);
			if (operationGroupID != string.Empty)
			{
				_operationGroupId = Convert.ToInt32(operationGroupID);
			}

			//Walk through this Operation nodeset.
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case Strings.dtOperationClass :
							this._operationClass = RcdSerialize.ReadDTElement( xpathNavigator, versionInfo);
							break;
						case Strings.OperationalValue:
							OperationalInfo operationalInfo = new OperationalInfo();
							// The parent is set before DeSerialize, so the operational value can
							// reach this Operation while it is being read.
							operationalInfo.SchemaParent = this;
							operationalInfo.DeSerialize( xpathNavigator, versionInfo);
							this.OperationalInfoCollection.Add( operationalInfo);
							break;
						case Strings.ProductUse:
							this.Product = FindProductUse( xpathNavigator, versionInfo);
							break;
						// Unknown child elements are skipped, so elements added to the format
						// later do not stop the read.
						default:
							break;
					}
				}
				while( xpathNavigator.MoveToNext());
				// MoveToFirstChild moved the navigator down one level; returning to the parent
				// restores the position the caller expects. Without this the caller's sibling walk
				// would continue among this Operation's children.
				xpathNavigator.MoveToParent();
			}
		}
		
		#region findError/Product
		/// <summary>
		/// Reads the children of a ProductUse element. An inline ProductMix is read with version
		/// 1.0 whatever version was passed in, while a ProductRef is resolved through FindProduct.
		/// If several product children are present the last one wins, and null is returned when
		/// there are none.
		/// </summary>
		CropInput FindProductUse(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			CropInput cropInput = null;
			if (xpathNavigator.MoveToFirstChild())
			{
				do
				{
					switch(xpathNavigator.LocalName)
					{
						case Strings.ProductMix:
							ProductMix productMix = new ProductMix();
							productMix.DeSerialize( xpathNavigator, new VersionInfo(1,0));
							// Requires SchemaParent and its own SchemaParent to be set before
							// deserialization; this is reached through the TaskBase parent chain
							// and throws if either link is null.
							if (!this.SchemaParent.SchemaParent.ProductMixes.Contains( productMix))
							{
								this.SchemaParent.SchemaParent.ProductMixes.Add( productMix);
							}
							// Registered even when an equal mix was already listed, so later
							// ProductRef lookups by this ERID resolve to the instance read here.
							this.SchemaParent.SchemaParent.AddReferenceData(productMix.Erid, productMix);
							cropInput = productMix;
							break;
						case Strings.ProductRef:
							cropInput = FindProduct( xpathNavigator, versionInfo);
							break;
						default:
							break;
					}
				}
				while( xpathNavigator.MoveToNext());
				// Returns the navigator to the ProductUse element so the caller's MoveToNext keeps
				// walking Operation's children.
				xpathNavigator.MoveToParent();
			}
			
			return cropInput;
		}

		/// <summary>
		/// Resolves a ProductRef to the product it names. Every newly read product is added once to
		/// the matching list of the grandparent Setup and then registered as reference data, so a
		/// later reference to the same ERID returns the same instance.
		/// </summary>
		CropInput FindProduct( XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			CropInput cropInput = null;
				
			string eridString = xpathNavigator.GetAttribute(Strings.eridRef, string.Empty);
			// The eridRef attribute must hold a GUID string; an empty or malformed value makes the
			// Guid constructor throw before any lookup is tried.
			Guid productEridRef = new Guid(eridString);
			object referenceData;

			if(!this.SchemaParent.SchemaParent.ContainsReferenceData( productEridRef, out referenceData, typeof(CropInput)))
			{
				//Find the product referenced by the ERID.
				XPathNodeIterator productNodeIterator;
				// If the reference data already holds this ERID as a CropInput, that cached object
				// is reused and the document is not searched again. Otherwise the element carrying
				// the matching erid is located by an XPath query and read as a Chemical,
				// Fertilizer or CropVariety according to its element name; any other element name
				// leaves the result null.
				if( (productNodeIterator = RcdSerialize.NavigateTo( xpathNavigator, string.Format( CultureInfo.CurrentCulture, Strings.EridXPathQuery, eridString))) != null)
				{
					productNodeIterator.MoveNext();
					// The query result is checked again with a case-insensitive comparison of the
					// erid attribute, so an ERID that differs only in letter case from the eridRef
					// still matches.
					if( string.Compare( productNodeIterator.Current.GetAttribute( Strings.erid, string.Empty), eridString, true, CultureInfo.InvariantCulture) == 0)
					{
						switch ( productNodeIterator.Current.LocalName)
						{
							case "Chemical":
								Chemical product = new Chemical();
								product.DeSerialize( productNodeIterator.Current, versionInfo);
								if( !this.SchemaParent.SchemaParent.Chemicals.Contains(product))
								{
									this.SchemaParent.SchemaParent.Chemicals.Add( product);
								}
								this.SchemaParent.SchemaParent.AddReferenceData( product.Erid, product);
								cropInput = product;
								break;
							case "Fertilizer":
								Fertilizer fertilizer = new Fertilizer();
								fertilizer.DeSerialize( productNodeIterator.Current, versionInfo);
								if( !this.SchemaParent.SchemaParent.Fertilizers.Contains(fertilizer))
								{
									this.SchemaParent.SchemaParent.Fertilizers.Add( fertilizer);
								}
								this.SchemaParent.SchemaParent.AddReferenceData( fertilizer.Erid, fertilizer);
								cropInput = fertilizer;
								break;
							case "CropVariety":
								CropVariety cropVariety = new CropVariety();
								cropVariety.SchemaParent = this.SchemaParent.SchemaParent;
								cropVariety.DeSerialize( productNodeIterator.Current, versionInfo);
								if( !this.SchemaParent.SchemaParent.CropVarieties.Contains( cropVariety))
								{
									this.SchemaParent.SchemaParent.CropVarieties.Add( cropVariety);
								}
								this.SchemaParent.SchemaParent.AddReferenceData( cropVariety.Erid, cropVariety);
								cropInput = cropVariety;
								break;
						}
					}
				}
			}
			else
			{
				cropInput = (CropInput)referenceData;
			}
			return cropInput;
		}
		#endregion
		#endregion

		#region IValidate Members

		/// <summary>
		/// Validates the current Operation and its dependants.
		/// Verifies all data contained in the object hierarchy is correct.
		/// It creates its own ValidationMessages object.
		/// </summary>
		public ArrayList Validate()
		{
			// Validate the object
			ArrayList validationMessages = new ArrayList();
			string className = this.GetType().Name;
			string assemblyQualifiedName = this.GetType().AssemblyQualifiedName;

			// Call base object validation
			base.Validate(validationMessages);

			// A null operation class is reported as an error instead of throwing, so validation
			// can still collect the other messages.
			if(_operationClass == null)
			{
				validationMessages.Add( new ValidationMessage( Severity.Error, className, assemblyQualifiedName, Strings.OperationClassNull));
			}

			if( _operationClass != null)
			{
				// Harvest, application and seeding operations must carry at least one operational
				// value and a product. Other operation classes have neither checked.
				if( _operationClass.EnumerationMember.DomainID == "dtiHarvest" ||
					_operationClass.EnumerationMember.DomainID == "dtiApplication" ||
					_operationClass.EnumerationMember.DomainID == "dtiSeeding")
				{
					if( this.OperationalInfoCollection.Count == 0)
					{
						validationMessages.Add( new ValidationMessage( Severity.Error, className, assemblyQualifiedName, Strings.OperationInfoNull));
					}

					if( this.Product == null)
					{
						validationMessages.Add( new ValidationMessage( Severity.Error, className, assemblyQualifiedName, Strings.ProductNull));
					}
				}
			}
			return validationMessages;
		}

		/// <summary>
		/// Validates the current Operation and its dependants.
		/// Verifies all data contained in the object hierarchy is correct.
		/// Messages are added to an existing Validation Messages object.
		/// </summary>
		/// <param name="validationMessages"></param>
		public void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange(Validate());
		}
		#endregion  
	}
	#endregion

	#region Class FertilizerType

	/// <summary>
	/// Represents type of Fertilizer (Ammonia, etc.).
	/// </summary>
	[Serializable()]
	public class FertilizerType: NamedEntityReplication, ICustomSerializable, IValidate
	{
		#region ReferenceAttributeId Property

		/// <summary>
		/// The attribute ID for lookups
		/// </summary>
		public int ReferenceAttributeId
		{
			get{return _referenceAttributeId;}
			set{_referenceAttributeId = value;}
		}

		int _referenceAttributeId = -1;

		#endregion

		#region Constructors

		public FertilizerType()
		{}

		/// <summary>
		/// Initializes a new instance of FertilizerType and sets the id.
		/// </summary>
		public FertilizerType(string name, DateTime lastModified,  System.Guid sourceNode, int referenceAttributeId):
			base(name, lastModified, sourceNode)
		{
			ReferenceAttributeId = referenceAttributeId;
		}

		
		/// <summary>
		/// Initializes a new instance of FertilizerType and sets the id.
		/// </summary>
		public FertilizerType(string name, System.Guid erid, DateTime lastModified,  System.Guid sourceNode, int referenceAttributeId):
			base(name, erid, lastModified, sourceNode)
		{
			ReferenceAttributeId = referenceAttributeId;
		}
		#endregion

		#region ICustomSerializable Members

		public void Serialize(XmlWriter xmlWriter, VersionInfo versionInfo)
		{
			xmlWriter.WriteStartElement( "FertilizerType", Strings.RCDNamespace);

			//Make sure we don't have a  false ReferenceAttributeID which represents a DBNull.
			if( !_referenceAttributeId.Equals(-1))
			{
				// Written with the current culture's number formatting, while DeSerialize parses
				// with Convert.ToInt32, which also uses the current culture.
				RcdSerialize.WriteAttribute( xmlWriter, Strings.refAttributeID, _referenceAttributeId.ToString());
			}

			// <FertilizerType>
			base.Serialize( xmlWriter, versionInfo);
			xmlWriter.WriteEndElement();
		}

		/// <summary>
		/// DeSerializes the current FertilizerType object.
		/// Assums the navigator has moved into the FertilizerType element.
		/// </summary>
		/// <param name="xpathNavigator">
		/// An <see cref="XPathNavigator"/> used to navigate the document.
		/// While the traversal methods change the position of the navigator, the post condition of the method is that the XPathNavigator
		/// restores itself to its original position before being called.
		/// </param>
		/// <param name="versionInfo">
		/// An <see cref="VersionInfo"/> version number.
		/// </param>
		public void DeSerialize(XPathNavigator xpathNavigator, VersionInfo versionInfo)
		{
			// A missing refAttributeID attribute reads as an empty string and leaves the ID at -1.
			string refAttributeID = xpathNavigator.GetAttribute( Strings.refAttributeID, string.Empty);
			if( !refAttributeID.Equals( string.Empty))
			{
				_referenceAttributeId = Convert.ToInt32(refAttributeID);
			}
			
			//Call the base member's DeSerializable member
			base.DeSerialize(xpathNavigator, versionInfo);
		}
		#endregion 

		#region IValidate Members

		/// <summary>
		/// Validates the FertilizerType object.
		/// Verifies all data contained in this object is correct.
		/// It creates its own ValidationMessages object.
		/// </summary>
		public ArrayList Validate()
		{
			// Validate the object
			ArrayList validationMessages = new ArrayList();
			base.Validate(validationMessages);
			return validationMessages;
		}

		/// <summary>
		/// Validates the FertilizerType object.
		/// Verifies all data contained in this object is correct.
		/// Messages are added to an existing Validation Messages object.
		/// </summary>
		/// <param name="validationMessages"></param>
		public void Validate(ArrayList validationMessages)
		{
			validationMessages.AddRange( Validate());
		}
		#endregion  
	}
	#endregion
}

/*
 * A named group of units keyed by domain ID, filled from XML or through the internal Add. Adding a
 * unit also links this system back into that unit's own list of systems. Several collection
 * members lock on the table's SyncRoot. When serialized, only the domain ID is written and a
 * serializer type stands in, so deserializing resolves to the system the manager has registered
 * under that ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Security.Permissions;
using System.Runtime.Serialization;
using System.Xml;

namespace RallaRia.UnitSystem {
	[Serializable]
	public class UnitOfMeasureSystem : ISerializable {
		private string _domainID;
		private string _name;
		private string _label;
		private Hashtable _unitOfMeasures;
		/// <summary>
		/// Excluded from serialization; a deserialized reference comes from the manager rather than
		/// from this field.
		/// </summary>
		[NonSerialized]
		private UnitSystemManager _unitSystem;
		public readonly UnitOfMeasureCollection UnitOfMeasures;

		public UnitOfMeasureSystem (UnitSystemManager unitSystem, string domainID, string name, string label) {
			if (unitSystem == null) {
				throw new ArgumentNullException("unitSystem");
			}
			if (string.IsNullOrEmpty(domainID)) {
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "domainID"));
			}
			if (string.IsNullOrEmpty(name)) {
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "name"));
			}
			if (string.IsNullOrEmpty(label)) {
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "label"));
			}
			_name = name;
			_domainID = domainID;
			_label = label;
			_unitOfMeasures = new Hashtable(16);
			UnitOfMeasures = new UnitOfMeasureCollection (this);
			_unitSystem = unitSystem;
		}

		/// <summary>
		/// Every UnitOfMeasureRef element anywhere below the given element is resolved by its
		/// unitOfMeasureRef attribute against the manager's units, so those units must already be
		/// registered. An unknown reference stops the load with an XmlException, and units added
		/// before it stay added.
		/// </summary>
		internal void Load (XmlElement xmlElement) {
			if (xmlElement == null) {
				throw new ArgumentNullException("xmlElement");
			}
			XmlNodeList unitOfMeasureReferenceNodeList = xmlElement.GetElementsByTagName ("UnitOfMeasureRef");
			if (unitOfMeasureReferenceNodeList != null) {
				foreach (XmlNode unitOfMeasureReferenceNode in unitOfMeasureReferenceNodeList) {
					if (unitOfMeasureReferenceNode is XmlElement) {
						UnitOfMeasure unitOfMeasure = UnitSystemManager.UnitOfMeasures [unitOfMeasureReferenceNode.Attributes ["unitOfMeasureRef"].Value];
						if (unitOfMeasure == null) {
							throw new System.Xml.XmlException (string.Format(Strings.DataNeedToBePredefined, "unitOfMeasureRef"));
						}
						UnitOfMeasures.Add(unitOfMeasure);
					}
				}
			} else {
				throw new XmlException (string.Format(Strings.XMLMissingElements, "UnitOfMeasureRef"));
			}
		}

		public UnitSystemManager UnitSystemManager {
			get {
				return _unitSystem;
			}
		}

		public string Name {
			get {
				return _name;
			}
		}

		public string Label {
			get {
				return _label;
			}
		}

		public string DomainID {
			get {
				return _domainID;
			}
		}

		public override string ToString () {
			return Name;
		}

		#region ISerializable Members

		[SecurityPermission(SecurityAction.Demand, SerializationFormatter=true)]
		public void GetObjectData (SerializationInfo info, StreamingContext context) {
			// The domain ID is the only state written; SetType makes the formatter rebuild a
			// serializer that looks the system up again.
			info.AddValue("domainID", _domainID);
			info.SetType(typeof(UnitOfMeasureSystemSerializer));
		}

		#endregion
		[Serializable]
		public class UnitOfMeasureCollection : System.Collections.ICollection {
			private readonly UnitOfMeasureSystem _unitOfMeasureSystemParent;

			internal UnitOfMeasureCollection(UnitOfMeasureSystem unitOfMeasureSystemParent) {
				if (unitOfMeasureSystemParent == null) {
					throw new ArgumentNullException("unitOfMeasureSystemParent", "UnitOfMeasureSystem.UnitOfMeasureCollection");
				}
				_unitOfMeasureSystemParent = unitOfMeasureSystemParent;
			}
			
			/// <summary>
			/// Scans every unit held, keeping those whose UnitType equals the argument; the result
			/// is a new array, and it is empty when nothing matches.
			/// </summary>
			public UnitOfMeasure[] this[UnitType unitType] {
				get {
					if (unitType == null) {
						throw new ArgumentNullException("unitType");
					}
					List<UnitOfMeasure> unitOfMeasureList = new List<UnitOfMeasure>();
					lock(SyncRoot) {
						foreach (UnitOfMeasure unitOfMeasure in _unitOfMeasureSystemParent._unitOfMeasures.Values) {
							if (unitOfMeasure.UnitType == unitType) {
								unitOfMeasureList.Add(unitOfMeasure);
							}
						}
					}
					return unitOfMeasureList.ToArray();
				}
			}

			internal bool Contains (UnitOfMeasure value) {
				if (value == null) {
					throw new ArgumentNullException("value");
				}
				// Membership is decided by domain ID, so a different instance with the same ID
				// counts as contained.
				return _unitOfMeasureSystemParent._unitOfMeasures.ContainsKey (value.DomainID);
			}

			/// <summary>
			/// A unit whose domain ID is already present is not replaced, but the back link to this
			/// system is still ensured, and neither list gets a duplicate.
			/// </summary>
			internal void Add (UnitOfMeasure unitOfMeasure) {
				if (unitOfMeasure == null) {
					throw new ArgumentNullException("unitOfMeasure");
				}
				lock(SyncRoot) {
					if (!_unitOfMeasureSystemParent._unitOfMeasures.Contains(unitOfMeasure.DomainID)) {
						_unitOfMeasureSystemParent._unitOfMeasures.Add(unitOfMeasure.DomainID, unitOfMeasure);
					}
					if (!unitOfMeasure.UnitOfMeasureSystems.Contains(_unitOfMeasureSystemParent)) {
						unitOfMeasure.UnitOfMeasureSystems.Add (_unitOfMeasureSystemParent);
					}
				}
			}

			public bool IsSynchronized {
				get {
					return _unitOfMeasureSystemParent._unitOfMeasures.IsSynchronized;
				}
			}

			public int Count {
				get {
					int count;
					lock(SyncRoot) {
						count = _unitOfMeasureSystemParent._unitOfMeasures.Values.Count;
					}
					return count;
				}
			}

			public void CopyTo (System.Array array, int index) {
				lock(SyncRoot) {
					_unitOfMeasureSystemParent._unitOfMeasures.Values.CopyTo(array, index);
				}
			}
			public void CopyTo (UnitOfMeasure[] unitOfMeasureArray, int index) {
				lock(SyncRoot) {
					_unitOfMeasureSystemParent._unitOfMeasures.Values.CopyTo(unitOfMeasureArray, index);
				}
			}

			public object SyncRoot {
				get {
					return _unitOfMeasureSystemParent._unitOfMeasures.SyncRoot;
				}
			}
			/// <summary>
			/// The lock covers only creating the enumerator, not the iteration that follows.
			/// </summary>
			public System.Collections.IEnumerator GetEnumerator () {
				System.Collections.IEnumerator returnValue;
				lock(SyncRoot) {
					returnValue = _unitOfMeasureSystemParent._unitOfMeasures.Values.GetEnumerator ();
				}
				return returnValue;
				
			}
		}
	}
}

/*
 * A unit type, identified case-insensitively by its domain ID, owns an ordered list of unit
 * representations read from XML and exposes the units of measure gathered from them. The nested
 * collection builds its unit array once, on first access, and keeps it, so Load must finish before
 * UnitOfMeasures is first read or later representations will not appear. Plain and composite
 * representations share one list and are told apart by type checks in the query properties. The
 * owning UnitSystemManager reference is not serialized.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Xml;

namespace RallaRia.UnitSystem
{
	[Serializable]
	public class UnitType
	{
		/// <summary>
		/// Created in the constructor with this type as parent; its contents are computed lazily
		/// from the representations.
		/// </summary>
		public readonly UnitType.UnitOfMeasureCollection UnitOfMeasures;
		private string _name;
		private string _domainID;
		/// <summary>
		/// Holds UnitRepresentation and CompositeUnitRepresentation objects in load order; the
		/// untyped ArrayList means every reader casts the elements.
		/// </summary>
		private ArrayList _unitRepresentations;

		/// <summary>
		/// Excluded from serialization, so after deserialization this field and the
		/// UnitSystemManager property are null.
		/// </summary>
		[NonSerialized]
		private UnitSystemManager _unitSystem;

		public UnitType(UnitSystemManager unitSystem, string name, string domainID)
		{
			if (unitSystem == null)
			{
				throw new ArgumentNullException("unitSystem", "UnitType Constructor");
			}
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, (object) "UnitType Constructor"), "name");
			}
			if (string.IsNullOrEmpty(domainID))
			{
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, (object) "UnitType Constructor"), "domainID");
			}

			_name = name;
			_domainID = domainID;
			_unitRepresentations = new ArrayList();
			UnitOfMeasures = new UnitOfMeasureCollection(this);
			_unitSystem = unitSystem;
		}

		public UnitSystemManager UnitSystemManager
		{
			get
			{
				return _unitSystem;
			}
		}

		public bool HasCompositeRepresentation
		{
			get
			{
				for (int i = 0; i < _unitRepresentations.Count; i++)
				{
					if (_unitRepresentations[i] is CompositeUnitRepresentation)
						return true;
				}
				return false;
			}
		}

		/// <summary>
		/// True when any composite representation has a component with a negative power, for
		/// example a component with Power -1; plain representations are never inspected.
		/// </summary>
		public bool HasDenominatorUnitType
		{
			get
			{
				foreach (UnitRepresentation unitRepresentation in _unitRepresentations)
				{
					if (unitRepresentation is CompositeUnitRepresentation)
					{
						CompositeUnitRepresentation representation = (CompositeUnitRepresentation) unitRepresentation;
						foreach (UnitTypeComponent typeComponent in representation.UnitTypeComponents)
						{
							if (typeComponent.Power < 0)
							{
								return true;
							}
						}
					}
				}
				return false;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
		}

		public string DomainID
		{
			get
			{
				return _domainID;
			}
		}
		/// <summary>
		/// Copies into a new array on each call, so callers cannot change the internal list through
		/// the result.
		/// </summary>
		public UnitRepresentation[] UnitRepresentations
		{
			get
			{
				UnitRepresentation[] representationArray = new UnitRepresentation[_unitRepresentations.Count];
				for (int i = 0; i < _unitRepresentations.Count; i++)
				{
					representationArray[i] = (UnitRepresentation) _unitRepresentations[i];
				}
				return representationArray;
			}
		}

		/// <summary>
		/// Returns null rather than an empty array when there is no composite representation, so
		/// callers must check for null.
		/// </summary>
		public CompositeUnitRepresentation[] CompositeUnitRepresentations
		{
			get
			{
				ArrayList list = new ArrayList();
				for (int i = 0; i < _unitRepresentations.Count; i++)
				{
					if (_unitRepresentations[i] is CompositeUnitRepresentation)
					{
						list.Add(_unitRepresentations[i]);
					}
				}
				if (list.Count != 0)
				{
					return list.ToArray(typeof (CompositeUnitRepresentation)) as CompositeUnitRepresentation[];
				}
				return null;
			}
		}

		/// <summary>
		/// Plain representations are read first, then composite ones, so the list and the unit
		/// order always follow that sequence rather than the order in the document.
		/// </summary>
		internal void Load(XmlElement xmlElement)
		{
			if (xmlElement == null)
			{
				throw new ArgumentNullException("xmlElement");
			}
			bool elementsFound = false;
			XmlNodeList elementsByTagName = xmlElement.GetElementsByTagName("UnitTypeRepresentation");
			if (elementsByTagName != null)
			{
				elementsFound = true;
				foreach (XmlNode node in elementsByTagName)
				{
					if (node is XmlElement)
					{
						// The representation is added to the list before its own Load runs; a node
						// without a domainID attribute makes the indexer return null and .Value
						// throw.
						UnitRepresentation representation = new UnitRepresentation(UnitSystemManager, this, node.Attributes["domainID"].Value);
						_unitRepresentations.Add(representation);
						representation.Load(node as XmlElement);
					}
				}
			}
			elementsByTagName = xmlElement.GetElementsByTagName("CompositeUnitTypeRepresentation");
			if (elementsByTagName != null)
			{
				elementsFound = true;
				foreach (XmlNode compositeNode in elementsByTagName)
				{
					if (compositeNode is XmlElement)
					{
						// XmlConvert parses with invariant rules, so "0.001" reads the same in any
						// locale; malformed or missing attributes throw.
						double scale = XmlConvert.ToDouble(compositeNode.Attributes["scale"].Value);
						double baseOffset = XmlConvert.ToDouble(compositeNode.Attributes["baseOffset"].Value);
						CompositeUnitRepresentation compositeRepresentation = new CompositeUnitRepresentation(UnitSystemManager, this, compositeNode.Attributes["domainID"].Value, scale, baseOffset);
						_unitRepresentations.Add(compositeRepresentation);
						compositeRepresentation.Load(compositeNode as XmlElement);
					}
				}
			}
			if (!elementsFound)
			{
				throw new XmlException(string.Format(Strings.XMLMissingElements, (object) "CompositeUnitTypeRepresentation"));
			}
		}

		/// <summary>
		/// Flattens the units of every representation in list order; a unit listed by two
		/// representations appears twice.
		/// </summary>
		private UnitOfMeasure[] GetUnitOfMeasures()
		{
			ArrayList list = new ArrayList();
			foreach (UnitRepresentation representation in _unitRepresentations)
			{
				foreach (UnitOfMeasure measure in representation.UnitOfMeasures)
				{
					list.Add(measure);
				}
			}
			UnitOfMeasure[] measureArray = list.ToArray(typeof (UnitOfMeasure)) as UnitOfMeasure[];
			return measureArray;
		}

		public override string ToString()
		{
			return Name;
		}

		/// <summary>
		/// Names are ignored: two types with domain IDs "Len" and "LEN" are equal even if their
		/// names differ.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (!(obj is UnitType))
			{
				return false;
			}
			UnitType other = obj as UnitType;
			return (string.Compare(this.DomainID, other.DomainID, true, CultureInfo.InvariantCulture) == 0);
		}

		/// <summary>
		/// Uses the same case-insensitive invariant comparison as Equals, so equal types hash
		/// equally and work as dictionary keys.
		/// </summary>
		public override int GetHashCode()
		{
			return StringComparer.InvariantCultureIgnoreCase.GetHashCode(this.DomainID);
		}

		[Serializable]
		public class UnitOfMeasureCollection : ICollection, IEnumerable
		{
			private UnitType _unitTypeParent;
			private UnitOfMeasure[] _unitOfMeasures;

			internal UnitOfMeasureCollection(UnitType unitType)
			{
				if (unitType == null)
				{
					throw new ArgumentNullException("unitType");
				}
				_unitTypeParent = unitType;
			}

			internal UnitOfMeasure[] UnitOfMeasures
			{
				get
				{
					// Filled on first access and never refreshed afterwards.
					if (_unitOfMeasures == null)
					{
						_unitOfMeasures = this._unitTypeParent.GetUnitOfMeasures();
					}
					return _unitOfMeasures;
				}
			}

			/// <summary>
			/// Delegates to the cached array, which reports false and offers no locking of its own.
			/// </summary>
			public bool IsSynchronized
			{
				get
				{
					return UnitOfMeasures.IsSynchronized;
				}
			}

			public int Count
			{
				get
				{
					return UnitOfMeasures.Length;
				}
			}

			public void CopyTo(Array array, int index)
			{
				UnitOfMeasures.CopyTo(array, index);
			}

			public void CopyTo(UnitOfMeasure[] unitOfMeasureArray, int index)
			{
				UnitOfMeasures.CopyTo((Array) unitOfMeasureArray, index);
			}

			public object SyncRoot
			{
				get
				{
					return UnitOfMeasures.SyncRoot;
				}
			}

			public IEnumerator GetEnumerator()
			{
				return UnitOfMeasures.GetEnumerator();
			}

			public UnitOfMeasure this[int index]
			{
				get
				{
					return UnitOfMeasures[index];
				}
			}

			/// <summary>
			/// Keeps units whose system list contains the given system, in cached order; returns an
			/// empty array, not null, when none match.
			/// </summary>
			public UnitOfMeasure[] this[UnitOfMeasureSystem unitOfMeasureSystem]
			{
				get
				{
					if (unitOfMeasureSystem == null)
					{
						throw new ArgumentNullException("unitOfMeasureSystem");
					}
					ArrayList list = new ArrayList();
					foreach (UnitOfMeasure measure in UnitOfMeasures)
					{
						if (measure.UnitOfMeasureSystems.Contains(unitOfMeasureSystem))
						{
							list.Add(measure);
						}
					}
					return list.ToArray(typeof (UnitOfMeasure)) as UnitOfMeasure[];
				}
			}
		}
	}
}

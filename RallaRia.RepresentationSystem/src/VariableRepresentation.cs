using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using System.Globalization;
using System.Runtime.Serialization;
using System.Security.Permissions;

using RallaRia.UnitSystem;

namespace RallaRia.RepresentationSystem
{
	#region Class VariableRepresentation

	/// <summary>
	/// Variable Representation
	/// </summary>
	[Serializable]
	public class VariableRepresentation : Representation, ISerializable
	{
		#region Public UnitOfMeasureCollections Class

		/// <summary>
		/// One unit of measure is required per unit of measure system, this collection
		/// will force the data type to be UnitOfMeasurePreference or nothing.
		/// </summary>
		public class UnitOfMeasureDefaultCollection : ICollection
		{
			private VariableRepresentation _parent;

			internal UnitOfMeasureDefaultCollection(VariableRepresentation variableRepresentation)
			{
				if (variableRepresentation == null)
				{
					throw new ArgumentNullException("variableRepresentation");
				}
				_parent = variableRepresentation;
			}

			/// <summary>
			/// Returns what the default unit of measure is under the parameter
			/// unit of measure system.
			/// </summary>
			public UnitOfMeasurePreference this[UnitOfMeasureSystem unitOfMeasureSystem]
			{
				get
				{
					if (unitOfMeasureSystem == null)
					{
						throw new ArgumentNullException("unitOfMeasureSystem");
					}
					// Returns null when the system has no default.
					return _parent._unitOfMeasureDefaultCollection[unitOfMeasureSystem.DomainID] as UnitOfMeasurePreference;
				}
			}

			/// <summary>
			/// Determines if the collection contains the parameter unit of measure
			/// preference.
			/// </summary>
			public bool Contains(UnitOfMeasureSystem unitOfMeasureSystem)
			{
				return _parent._unitOfMeasureDefaultCollection.Contains(unitOfMeasureSystem.DomainID);
			}

			/// <summary>
			/// Determines if the collection contains the parameter unit of measure
			/// preference.
			/// </summary>
			public bool Contains(UnitOfMeasurePreference unitOfMeasurePreference)
			{
				// Checks both that the system has a default and that it equals this preference; a
				// different unit in the same system gives false.
				return this.Contains(unitOfMeasurePreference.UnitOfMeasureSystem) &&
                       this[unitOfMeasurePreference.UnitOfMeasureSystem].Equals(unitOfMeasurePreference);
			}

			/// <summary>
			/// Whether or not the underlying hashtable implementation is synchronized.
			/// </summary>
            public bool IsSynchronized
            {
                get
                {
                    return _parent._unitOfMeasureDefaultCollection.Values.IsSynchronized;
                }
            }

			/// <summary>
			/// The number of defaults in the collection.
			/// </summary>
			public int Count
			{
				get
				{
					// One entry per system, so this is the number of systems that have a default.
					return _parent._unitOfMeasureDefaultCollection.Values.Count;
				}
			}

			/// <summary>
			/// Copies the unit of measures from the default collection to the specific 
			/// array. The preferences are coverted into unit of measures when coping.
			/// </summary>
            public void CopyTo(Array array, int index)
			{
				// Copies the stored preference objects; they are not converted into units.
				_parent._unitOfMeasureDefaultCollection.Values.CopyTo(array, index);
			}

			
			/// <summary>
			/// Copies the unit of measures from the default collection to the specific 
			/// array. The preferences are coverted into unit of measures when coping.
			/// </summary>
            public void CopyTo(UnitOfMeasurePreference[] preferences, int index)
			{
				_parent._unitOfMeasureDefaultCollection.Values.CopyTo(preferences, index);
			}

			
			/// <summary>
			/// Object that can be used to synchronize access to the 
			/// CollectionBase.
			/// </summary>
            public object SyncRoot
			{
				get
				{
					return _parent._unitOfMeasureDefaultCollection.Values.SyncRoot;
				}
			}

			/// <summary>
			/// Returns an enumerator to 
			/// to enumerate the collection.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				return _parent._unitOfMeasureDefaultCollection.Values.GetEnumerator();
			}
		}

		/// <summary>
		/// This is a collection of unit of measures per unit of measure
		/// system. Every unit of measure system will have access to
		/// a set of defaults;
		/// </summary>
		public class UnitOfMeasurePreferenceCollection : ICollection
		{
			private VariableRepresentation _parent;

			internal UnitOfMeasurePreferenceCollection(VariableRepresentation variableRepresentation)
			{
				if (variableRepresentation == null)
				{
					throw new ArgumentNullException("variableRepresentation");
				}
				_parent = variableRepresentation;
			}

			/// <summary>
			/// Returns the collection of unit of measures by unit of measure system.
			/// </summary>
			public Hashtable this[UnitOfMeasureSystem unitOfMeasureSystem]
			{
				get
				{
					if (unitOfMeasureSystem == null)
					{
						throw new ArgumentNullException("unitOfMeasureSystem");
					}
					// Null means this system has no preferences yet; its inner table is made on
					// the first add.
					return _parent._unitOfMeasurePreferenceCollection[unitOfMeasureSystem.DomainID] as Hashtable;
				}
			}


			/// <summary>
			/// Returns the specific unit of measure preference under the parameter
			/// unit of measure preference collection, if the result is not found
			/// then null.
			/// </summary>
			public UnitOfMeasurePreference this[UnitOfMeasurePreference unitOfMeasurePreference]
			{
				get
				{
					if (unitOfMeasurePreference == null)
					{
						throw new ArgumentNullException("unitOfMeasurePreference");
					}
					// Throws NullReferenceException when the preference's system has no table,
					// since the lookup returns null.
					Hashtable preferenceCollection = this[unitOfMeasurePreference.UnitOfMeasureSystem];
					return preferenceCollection[unitOfMeasurePreference.UnitOfMeasure.DomainID] as UnitOfMeasurePreference;
				}
			}

			/// <summary>
			/// Determines if the collection contains the parameter unit of measure
			/// preference.
			/// </summary>
			public bool Contains(UnitOfMeasureSystem unitOfMeasureSystem, UnitOfMeasure unitOfMeasure)
			{
				return this.Contains(unitOfMeasureSystem) &&
                       this[unitOfMeasureSystem].Contains(unitOfMeasure.DomainID);
			}

			/// <summary>
			/// Determines if the collection contains the parameter unit of measure
			/// preference.
			/// </summary>
			public bool Contains(UnitOfMeasurePreference unitOfMeasurePreference)
			{
				return this.Contains(unitOfMeasurePreference.UnitOfMeasureSystem,
					unitOfMeasurePreference.UnitOfMeasure);
			}

			/// <summary>
			/// Determines if the collection contains the specific unit of measure
			/// system collection.
			/// </summary>
			public bool Contains(UnitOfMeasureSystem unitOfMeasureSystem)
			{
				return _parent._unitOfMeasurePreferenceCollection.Contains(unitOfMeasureSystem.DomainID);
			}

			/// <summary>
			/// Whether or not the underlying hashtable implementation is synchronized.
			/// </summary>
            public bool IsSynchronized
            {
                get
                {
                    return _parent._unitOfMeasurePreferenceCollection.Values.IsSynchronized;
                }
            }

			/// <summary>
			/// The number of preferences in the collection.
			/// </summary>
			public int Count
			{
				get
				{
					// Count is the sum over all systems' inner tables, not the number of systems,
					// unlike the other collection's Count.
					int count = 0;
					IDictionaryEnumerator myEnumerator = _parent._unitOfMeasurePreferenceCollection.GetEnumerator();
					while (myEnumerator.MoveNext())
					{
						count += ((Hashtable)myEnumerator.Value).Count;
					}
					return count;
				}
			}

			/// <summary>
			/// Copies one to one the Hashtable array to the VariableRepresentation. 
			/// </summary>
            public void CopyTo(Array array, int index)
			{
				// These overloads copy the per-system hashtables themselves, not the preferences
				// inside them.
				_parent._unitOfMeasurePreferenceCollection.Values.CopyTo(array, index);
			}

		    /// <summary>
			/// Copies one to one the Hashtable array to the VariableRepresentation. 
			/// </summary>
			public void CopyTo(Hashtable[] tables, int index)
			{
				_parent._unitOfMeasurePreferenceCollection.Values.CopyTo(tables, index);
			}

		    /// <summary>
			/// Copies the preferences from the collection to the specific array.
			/// </summary>
			public void CopyTo(UnitOfMeasurePreference[] preferenceArray)
			{
				// A null array is replaced by a local one that the caller never sees, so nothing
				// reaches the caller in that case.
				if (preferenceArray == null)
				{
					preferenceArray = new UnitOfMeasurePreference[Count];
				}
				IDictionaryEnumerator myEnumerator = _parent._unitOfMeasurePreferenceCollection.GetEnumerator();
				int copyIndex = 0;
				while (myEnumerator.MoveNext())
				{
					((Hashtable)myEnumerator.Value).Values.CopyTo(preferenceArray, copyIndex);
					copyIndex += ((Hashtable)myEnumerator.Value).Count;
				}
			}

			/// <summary>
			/// Object that can be used to synchronize access to the 
			/// CollectionBase.
			/// </summary>
			public object SyncRoot
			{
				get
				{
					return _parent._unitOfMeasurePreferenceCollection.Values.SyncRoot;
				}
			}

			/// <summary>
			/// Returns an enumerator to 
			/// to enumerate the collection.
			/// </summary>
			public IEnumerator GetEnumerator()
			{
				// We don't have an enumerator.
				// We'll just return a CopyTo of the contents.
				UnitOfMeasurePreference[] myArray = new UnitOfMeasurePreference[Count];
				CopyTo(myArray);
				return myArray.GetEnumerator();
			}
		}

		#endregion

		#region Attributes
		/// <summary>
		/// Marks digit counts not yet set by SetUnitOfMeasureSpec.
		/// </summary>
		private const short _unInitialized = -1;
		private string _prefix = String.Empty;
		private string _postfix = String.Empty;
		private string _alternateLabel = String.Empty;
		/// <summary>
		/// Keyed by system domain ID; holds one UnitOfMeasurePreference per system.
		/// </summary>
		private Hashtable _unitOfMeasureDefaultCollection = new Hashtable(16);
		/// <summary>
		/// Keyed by system domain ID; each value is a Hashtable of preferences keyed by unit domain
		/// ID.
		/// </summary>
		private Hashtable _unitOfMeasurePreferenceCollection = new Hashtable(16);
		private bool _thousandSeparator;

		public UnitOfMeasureDefaultCollection UnitOfMeasureDefaults;
		public UnitOfMeasurePreferenceCollection UnitOfMeasurePreferences;
		private UnitOfMeasure _unitOfMeasureSpec;
        private RallaRia.UnitSystem.UnitType _unitType;
		private double _minValue;
		private double _maxValue;
		private bool _minMaxSet;
		private short _unitOfMeasureSpecDecimalDigits = _unInitialized;
		private short _unitOfMeasureSpecFractionalDigits = _unInitialized;
		#endregion


		#region Constructors

		/// <summary>
		/// created from internal RepresentationManager only
		/// </summary>
		internal VariableRepresentation(RepresentationManager representationManager,
			XmlElement xmlElement,
			bool localeDependentOnly) : base(representationManager)
		{
			//Load base getter
			base.Load(xmlElement, localeDependentOnly);

			//Create UnitOfMeasureCollections
			UnitOfMeasureDefaults = new UnitOfMeasureDefaultCollection(this);
			// Both wrappers must exist before Load runs, since loading defaults and preferences
			// goes through UnitOfMeasureDefaults and UnitOfMeasurePreferences.
			UnitOfMeasurePreferences = new UnitOfMeasurePreferenceCollection(this);

			//Load UnitOfMeasureCollection
			Load(xmlElement, localeDependentOnly);
		}

		#endregion

		#region Properties
		/// <summary>
		/// Unit of Measure String Prefix Label.
		/// </summary>
		public string Prefix
		{
			get 
			{
				return _prefix;
			}
			set
			{
				_prefix = value;
				RepresentationManager.Changed = true;
			}
		}

		/// <summary>
		/// Unit of Measure String Postfix Label.
		/// </summary>
		public string Postfix
		{
			get 
			{
				return _postfix;
			}
			set
			{
				_postfix = value;
				RepresentationManager.Changed = true;
			}
		}

		/// <summary>
		/// Alternate Label to be used for other 
		/// string representation implementations.
		/// </summary>
		public string AlternateLabel
		{
			get 
			{
				return _alternateLabel;
			}
			set
			{
				_alternateLabel = value;
				RepresentationManager.Changed = true;
			}
		}

        /// <summary>
        /// UnitType for this variable representation.
        /// </summary>
		public RallaRia.UnitSystem.UnitType UnitType
		{
			get
			{
				return _unitType;
			}
		}

		/// <summary>
		/// Used to show whether we should use Thousand 
		/// Separators in the representation.
		/// </summary>
		public bool ThousandSeparator
		{
			get
			{
				return _thousandSeparator;
			}
			set
			{
				_thousandSeparator = value;
				RepresentationManager.Changed = true;
			}
		}

		#endregion Properties

		#region Public Methods

		/// <summary>
		/// Set the Min/Max range for Variable Representation 
		/// </summary>
		public void SetMinMaxRange(double minValue,
            double maxValue)
		{
			// Equal bounds are allowed; only min greater than max is refused.
			if(minValue > maxValue)
			{
				throw(new ArgumentException(Strings.MinMaxValueErr, "minValue"));
			}
			_minValue = minValue;
			_maxValue = maxValue;
			_minMaxSet = true;
            RepresentationManager.Changed = true;
		}

		/// <summary>
		/// Function to remove/ disable MinMaxRange.
		/// </summary>
		public void RemoveMinMaxRange()
		{
			// Clearing zeroes the bounds, so callers must check the return of GetMinMaxRange
			// rather than the values.
			_minValue = 0;
			_maxValue = 0;
			_minMaxSet = false;
			RepresentationManager.Changed = true;
		}

		/// <summary>
		/// Get the Min/Max range for Variable Representation 
		/// Returns <code>true</code> if min/max range is set.
		/// </summary>
		public bool GetMinMaxRange(
			out double minValue,
			out double maxValue)
		{
			minValue = _minValue;
			maxValue = _maxValue;
			return _minMaxSet;
		}


		/// <summary>
		/// Returns the complete unit of measure preference collection.
		/// There are two hashtables that can exist under this variable.
		/// First are the defaults that cannot be removed, there is only
		/// one default per unit of measure system. Second is a collection of
		/// preferences defined for the representation.
		/// </summary>
		public UnitOfMeasurePreference[] GetPreferenceCollection(UnitOfMeasureSystem unitOfMeasureSystem,
			bool returnDefaultUnitOfMeasure)
		{
			if(unitOfMeasureSystem == null)
			{
				throw new ArgumentNullException("unitOfMeasureSystem");
			}
			UnitOfMeasurePreference[] preferences = null;
			//get unitofmeasurereferences by one unitofmeasure system
			Hashtable myTable = UnitOfMeasurePreferences[unitOfMeasureSystem];
			// No table for this system means no preferences; the result then holds at most the
			// default.
			if (myTable == null)
			{
				//no preferences with the specific unit of measure 
				if (returnDefaultUnitOfMeasure && UnitOfMeasureDefaults[unitOfMeasureSystem] != null)
				{
					preferences = new UnitOfMeasurePreference[1];
				}
				else
				{
					preferences = new UnitOfMeasurePreference[0];
				}
			}
			else
			{
				// One extra slot is reserved at the end for the default. Example: 3 preferences
				// plus a default give a length of 4, with preferences at 0 to 2.
				if (returnDefaultUnitOfMeasure && UnitOfMeasureDefaults[unitOfMeasureSystem] != null)
				{
					preferences = new UnitOfMeasurePreference[myTable.Count + 1];
				}
				else
				{
					preferences = new UnitOfMeasurePreference[myTable.Count];
				}
				// Preferences fill from index 0, leaving the reserved last slot empty when a
				// default exists.
				myTable.Values.CopyTo(preferences, 0);
			}

			if(returnDefaultUnitOfMeasure)
			{
				UnitOfMeasurePreference[] defaultPreferences;
				//check default collection whether the prefered unit of measure exists
				if (UnitOfMeasureDefaults[unitOfMeasureSystem] == null)
				{
					defaultPreferences = new UnitOfMeasurePreference[0];
				}
				else
				{
					defaultPreferences = new UnitOfMeasurePreference[1];
					defaultPreferences[0] = UnitOfMeasureDefaults[unitOfMeasureSystem];
				}

				// if defaults array is not empty then we need to deal with copying it
				// into our result.
				if (defaultPreferences.Length != 0)
				{
					// With no preference table and a default, the array has length 1, so this
					// writes the default at preferences.Length; the else branch writes it into the
					// last slot.
					if (preferences.Length == 0)
					{
						// if no preferences found then just use defaults.
						Array.Copy(defaultPreferences, 0, preferences, preferences.Length, defaultPreferences.Length);
					}
					else
					{
						//make sure you remove the next to the last element sine it is equal to length
						Array.Copy(defaultPreferences, 0, preferences, preferences.Length - 1, defaultPreferences.Length);
					}

				}
			}
			return preferences;
		}


		/// <summary>
		/// Returns the complete unit of measure preference collection.
		/// There are two hashtables that can exist under this variable.
		/// First are the defaults that cannot be removed, there is only
		/// one default per unit of measure system. Second is a collection of
		/// preferences defined for the representation.
		/// </summary>
		public UnitOfMeasurePreference[] GetPreferenceCollection(bool returnDefaultUnitOfMeasure)
		{
			UnitOfMeasurePreference[] preferences;
			if (!returnDefaultUnitOfMeasure)
			{
				preferences = new UnitOfMeasurePreference[UnitOfMeasurePreferences.Count];
			}
			else
			{
				// When defaults are included they follow all preferences. Example: 5 preferences
				// and 2 defaults give 7 slots, defaults at 5 and 6.
				preferences = new UnitOfMeasurePreference[UnitOfMeasurePreferences.Count + _unitOfMeasureDefaultCollection.Count];
			}
			// UnitOfMeasurePreferences.CopyTo copies system by system, in hashtable order, so the
			// output order is not stable.
			UnitOfMeasurePreferences.CopyTo(preferences);
			
			if (returnDefaultUnitOfMeasure)
			{
				_unitOfMeasureDefaultCollection.Values.CopyTo(preferences, UnitOfMeasurePreferences.Count);
			}

			return preferences;
		}


		/// <summary>
		/// Returns the unit of measure preferences as units.
		/// </summary>
		public UnitOfMeasure[] GetUnits(UnitOfMeasureSystem unitOfMeasureSystem)
		{
			UnitOfMeasurePreference[] preferenceArray =
				this.GetPreferenceCollection(unitOfMeasureSystem, true);
			// Each unit comes from a preference with the default, if any, last; a system with
			// neither yields an empty array.
			UnitOfMeasure[] unitOfMeasureArray = Array.ConvertAll<UnitOfMeasurePreference,UnitOfMeasure>(
                                            preferenceArray, 
                                            delegate(UnitOfMeasurePreference preference) { return preference.UnitOfMeasure ;} );

			return unitOfMeasureArray;
		}

		/// <summary>
		/// Add a unit of measure to the variable representations preferences.
		/// </summary>
		public bool AddUOMToPreferenceCollection(UnitOfMeasurePreference unitOfMeasurePreference)
		{
			if (unitOfMeasurePreference == null)
			{
				throw(new ArgumentNullException("unitOfMeasurePreference"));
			}
			bool Added = false;

			// A preference equal to the default for its system is not stored as a preference,
			// keeping one unit from appearing in both tables.
			if((UnitOfMeasureDefaults == null) ||  !UnitOfMeasureDefaults.Contains(unitOfMeasurePreference))
			{
				// We can only map unitofmeasures to their own type.
				if(unitOfMeasurePreference.UnitOfMeasure.UnitType == UnitType)
				{

					//check whether the representation contains the unitOfMeasureSystem
					if(!(_unitOfMeasurePreferenceCollection.Contains(unitOfMeasurePreference.UnitOfMeasureSystem.DomainID)))
					{
						//the table cannot contain the unitofmeasure if the
						//unitofmeasuresystem is not in it. => add new element trough hashtables
						Hashtable UOMCollection = new Hashtable(1);
						UOMCollection.Add(unitOfMeasurePreference.UnitOfMeasure.DomainID,
							unitOfMeasurePreference);
						// The synchronized wrapper shares storage with the field, so the add is
						// visible through _unitOfMeasurePreferenceCollection.
						Hashtable synchronizedTable = Hashtable.Synchronized(_unitOfMeasurePreferenceCollection);
						synchronizedTable.Add(
							unitOfMeasurePreference.UnitOfMeasureSystem.DomainID,UOMCollection);
						RepresentationManager.Changed = true;
						Added=true;
					}
					else if(!(UnitOfMeasurePreferences.Contains(unitOfMeasurePreference)))
					{
						//Add new unit of measure to exisiting unitofmeasuresystem collection
						Hashtable synchronizedTable = Hashtable.Synchronized(_unitOfMeasurePreferenceCollection);

						((Hashtable)synchronizedTable[unitOfMeasurePreference.UnitOfMeasureSystem.DomainID]).Add(
							unitOfMeasurePreference.UnitOfMeasure.DomainID,unitOfMeasurePreference);

						RepresentationManager.Changed = true;
						Added = true;
					}
				}
				else
				{
					throw(new System.ArgumentException(String.Format(Strings.UnitTypeNotMatch,
						String.Format(CultureInfo.CurrentCulture, Strings.AndParameters, 
						unitOfMeasurePreference.UnitOfMeasure.DomainID,DomainID))));
				}
			}
			else if(UnitOfMeasureDefaults != null)
			{
				UnitOfMeasureDefaults.Contains(unitOfMeasurePreference);
			}

			// False means nothing changed: the preference was already present or equals the
			// current default.
			return Added;
		}

		/// <summary>
		/// Add a unit of measure, that is already available in the unitofmeasuresystem to the
		/// variable representations unitOfMeasure collection.
		/// </summary>
		public bool AddUOMToPreferenceCollection(
			UnitOfMeasureSystem unitOfMeasureSystem,
			UnitOfMeasure unitOfMeasure)
		{

			if (unitOfMeasure == null)
			{
				throw(new ArgumentNullException("unitOfMeasure"));
			}

			if (unitOfMeasureSystem == null)
			{
				throw(new ArgumentNullException("unitOfMeasureSystem"));
			}

			UnitOfMeasurePreference preference = 
				new UnitOfMeasurePreference(this, unitOfMeasure, unitOfMeasureSystem);

			return AddUOMToPreferenceCollection(preference);
		}


		/// <summary>
		/// Remove a unit of measure preference to the variable representation's
		/// preferences.
		/// </summary>
		public void DeleteUOMFromPreferenceCollection(UnitOfMeasurePreference unitOfMeasurePreference)
		{
			if (unitOfMeasurePreference == null)
			{
				throw(new ArgumentNullException("unitOfMeasurePreference"));
			}
			if(UnitOfMeasurePreferences.Contains(unitOfMeasurePreference))
			{
				Hashtable synchronizedTable = Hashtable.Synchronized(_unitOfMeasurePreferenceCollection);
				((Hashtable)synchronizedTable[unitOfMeasurePreference.UnitOfMeasureSystem.DomainID]).Remove(
					unitOfMeasurePreference.UnitOfMeasure.DomainID);
				
				RepresentationManager.Changed = true;
			}

		}

		/// <summary>
		/// Remove a unit of measure, that is already available in the unitofmeasuresystem from 
		/// the preferences of the variable representation.
		/// </summary>
		public void DeleteUOMFromPreferenceCollection(UnitOfMeasureSystem unitOfMeasureSystem ,
			UnitOfMeasure unitOfMeasure)
		{
			if (unitOfMeasure == null)
			{
				throw(new ArgumentNullException("unitOfMeasure"));
			}

			UnitOfMeasurePreference preference = 
				new UnitOfMeasurePreference(this, unitOfMeasure, unitOfMeasureSystem);

			DeleteUOMFromPreferenceCollection(preference);
		}

		/// <summary>
		/// Determines which unit of measure is the default unit of measure to be used for
		/// the availbale unit of measure systems.
		/// </summary>
		public bool SetDefaultUnitOfMeasure(UnitOfMeasureSystem unitOfMeasureSystem,
			UnitOfMeasure unitOfMeasure)
		{
			if (unitOfMeasure == null)
			{
				throw(new ArgumentNullException("unitOfMeasure"));
			}
			if (unitOfMeasureSystem == null)
			{
				throw(new ArgumentNullException("unitOfMeasureSystem"));
			}

			UnitOfMeasurePreference preference = 
				new UnitOfMeasurePreference(this, unitOfMeasure, unitOfMeasureSystem);

			return SetDefaultUnitOfMeasure(preference);
		}

		/// <summary>
		/// set the default unit of measure, there can only be
		/// one default unit of measure per unit of measure system. This
		/// function overrides the value if it already exists.
		/// </summary>
		/// <returns> true if the unit of measure was set, false if it is already
		/// defined in the preference of if the defaultUnitOfMeasure is null.</returns>
		public bool SetDefaultUnitOfMeasure(UnitOfMeasurePreference unitOfMeasurePreference)
		{
			
			if (unitOfMeasurePreference == null)
			{
				throw(new ArgumentNullException("unitOfMeasurePreference"));
			}

			//can only set unitofmeasure as default if it has the unit type
			//of the representation
			if (unitOfMeasurePreference.UnitOfMeasure.UnitType != UnitType)
			{
				throw( new ArgumentException( Strings.InvalidArgument, "unitOfMeasurePreference, unitOfMeasureSystem" ) );
			}
			
			// A unit already listed as a preference for this system is not made the default, so
			// the two tables never hold the same unit for one system.
			if(UnitOfMeasurePreferences.Contains(unitOfMeasurePreference))
			{
				// DO NOT SET as a default since it is already a preference.
				return false;
			}

			//create new hashtable to remove/add unitofmeasure to the system
			Hashtable synchronizedTable = Hashtable.Synchronized(_unitOfMeasureDefaultCollection);
			
			//if there is already a unit of measure overwrite it
			//we can only have one default unit of measure per unitofmeasure system
			//->remove it and set the new one
			if(_unitOfMeasureDefaultCollection.Contains(unitOfMeasurePreference.UnitOfMeasureSystem.DomainID))
			{
				synchronizedTable.Remove(
					unitOfMeasurePreference.UnitOfMeasureSystem.DomainID);
			}

			synchronizedTable.Add(
				unitOfMeasurePreference.UnitOfMeasureSystem.DomainID, unitOfMeasurePreference);

			RepresentationManager.Changed = true;
			return true;
		}

		/// <summary>
		/// Sets the unit of measure presentation specification: the unit
		/// of measure with its number of digits and decimals.
		/// </summary>
		public void SetUnitOfMeasureSpec(
			UnitOfMeasure unitOfMeasure,
			short digits,
			short decimals)
		{
			if (unitOfMeasure == null)
			{
				throw(new ArgumentNullException("unitOfMeasure"));
			}
			if (unitOfMeasure.UnitType != UnitType)
			{
				throw(new System.ArgumentException(Strings.InvalidArgument, "unitOfMeasure"));
			}
			// Digits must be at least 1 and decimals at least 0; the stored values start at -1
			// until a spec is set.
			if (digits <= 0)
			{
				throw(new System.ArgumentException(Strings.InvalidArgument, "digits"));
			}
			if (decimals < 0)
			{
				throw(new System.ArgumentException(Strings.InvalidArgument, "decimals"));
			}

			_unitOfMeasureSpec = unitOfMeasure;
			_unitOfMeasureSpecDecimalDigits = digits;
			_unitOfMeasureSpecFractionalDigits = decimals;
			RepresentationManager.Changed = true;
		}

		/// <summary>
		/// returns the unit of measure spec that provides the
		/// unit of measure format.
		/// </summary>
		public void GetUnitOfMeasureSpec(
			out UnitOfMeasure unitOfMeasure,
			out short digits,
			out short decimals)
		{
			unitOfMeasure = _unitOfMeasureSpec;
			// Before any spec is set the unit is null and both counts are -1.
			digits = _unitOfMeasureSpecDecimalDigits;
			decimals = _unitOfMeasureSpecFractionalDigits;
		}
		#endregion

		#region Internal Methods
		
		/// <summary>
		/// load properties from VariableRepresentation element
		/// </summary>
		internal void Load(
			XmlElement variableRepresentationElement,
			bool localeDependentOnly)
		{

			if (variableRepresentationElement == null)
			{
				throw ( new ArgumentNullException("variableRepresentationElement") );
			}

			if(!localeDependentOnly)
			{
				//--- non-locale dependent values ---

				//ThousandSeparator
				if (variableRepresentationElement.HasAttribute("useThousandSeparators"))
				{

					_thousandSeparator = XmlConvert.ToBoolean(variableRepresentationElement.Attributes["useThousandSeparators"].Value);
				}

				//UnitType
				string unitTypeId = variableRepresentationElement.GetElementsByTagName("UnitTypeRef").Item(0).Attributes["unitType"].Value;
				// An unknown unit type ID yields null here and is turned into an exception below;
				// every later unit check compares against this value.
				_unitType = RallaRia.UnitSystem.UnitSystemManager.Instance.UnitTypes[unitTypeId];
				if (_unitType == null)
				{
					throw ( new Exception( String.Format(Strings.InvalidUnitType, 
						unitTypeId, DomainID) ) );
				}

				// The spec must load after _unitType is set, because SetUnitOfMeasureSpec rejects
				// a unit whose UnitType differs from the representation's.
				LoadUnitOfMeasureSpec(variableRepresentationElement);
				LoadPresentationRange(variableRepresentationElement);
				// Defaults are loaded before preferences so a preference entry that matches a
				// default is skipped by AddUOMToPreferenceCollection instead of being stored
				// twice.
				LoadDefaultList(variableRepresentationElement);
				LoadPreferenceList(variableRepresentationElement);
			}

			if(localeDependentOnly)
			{
				// if just loading the locale we need to get the base representation, especially
				// since UnitType is locale dependent.
				base.Load(variableRepresentationElement, localeDependentOnly);
			}
			// load the prefix
			LoadNameElement(variableRepresentationElement);

			//Get ValueMergeMode
			string valueMergeMode = variableRepresentationElement.GetAttribute("valueMergeMode");
			// When no merge mode is given, a unit type with a denominator (a rate such as per
			// hour) averages mutually exclusive samples; any other type totals them.
			if (valueMergeMode == String.Empty)
			{
				// No mergeMode specified, so default mode based on UnitOfMeasure.
				if (_unitType.HasDenominatorUnitType)
				{
					// We have a per unit of measure, so we must average the answers.
					this.SetMutuallyExclusiveSamplesValueMergeMode(ValueMergeMode.Average);
				}
				else
				{
					// We don't have average, so simply total them.
					this.SetMutuallyExclusiveSamplesValueMergeMode(ValueMergeMode.Total);
				}
			}
			else
			{
				// Simply set to specified merge mode.
				try
				{
					// Enum.Parse throws ArgumentException for an unknown name; it is rethrown with
					// the representation's domain ID so the bad definition can be found.
					this.SetMutuallyExclusiveSamplesValueMergeMode((ValueMergeMode) Enum.Parse(typeof(ValueMergeMode), valueMergeMode));
				}
				catch(ArgumentException)
				{
					throw ( new ArgumentException( String.Format( Strings.UnknownValueMergeMode, 
						DomainID ) ) );
				}
			}

			//Get AggregateSamplesValueMergeMode
			valueMergeMode = variableRepresentationElement.GetAttribute("aggregateSamplesValueMergeMode");
			// Without an explicit aggregate mode, an averaged mutually exclusive mode aggregates
			// by total; otherwise the aggregate mode copies the mutually exclusive one.
			if (valueMergeMode == String.Empty)
			{
				// No mergeMode specified, so default mode based on what we used for our
				// mutuallyExclusiveSamplesValueMergeMode.
				if (ValueMergeMode.Average == this.MutuallyExclusiveSamplesValueMergeMode)
				{
					// We have an average mutually exclusive mode, so we need to sum up.
					this.SetAggregateSamplesValueMergeMode(ValueMergeMode.Total);
				}
				else
				{
					// Use the mutually exclusive value mode.
					this.SetAggregateSamplesValueMergeMode(this.MutuallyExclusiveSamplesValueMergeMode);
				}
			}
			else
			{
				// Simply set to specified merge mode.
				try 
				{
					this.SetAggregateSamplesValueMergeMode((ValueMergeMode) Enum.Parse(typeof(ValueMergeMode), valueMergeMode));
				}
				catch(ArgumentException)
				{
					throw ( new ArgumentException( String.Format( Strings.UnknownValueMergeMode, 
						DomainID ) ) );
				}
			}

			// Load ends by clearing the changed flag because the setters it calls along the way
			// (SetUnitOfMeasureSpec, SetMinMaxRange, SetDefaultUnitOfMeasure,
			// AddUOMToPreferenceCollection) each set it to true; freshly loaded data must not look
			// modified.
			RepresentationManager.Changed = false;
		}
		#endregion

		#region Private Methods

		// UnitOfMeasure Spec
		private void LoadUnitOfMeasureSpec(XmlElement variableRepresentationElement)
		{
			// The unitOfMeasure attribute is mandatory; digits and decimal must then also be
			// present or the attribute lookup fails.
			if (variableRepresentationElement.HasAttribute("unitOfMeasure"))
			{
				// found unitOfMeasureSpec
				//add unit of measure and decimal to representation
				SetUnitOfMeasureSpec(	
					RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[variableRepresentationElement.Attributes["unitOfMeasure"].Value],
					XmlConvert.ToInt16(variableRepresentationElement.Attributes["digits"].Value),
					XmlConvert.ToInt16(variableRepresentationElement.Attributes["decimal"].Value)
					);
			}
			else
			{
				throw(new System.ArgumentException(String.Format(Strings.UOMSPECRangeMissing, DomainID),
					"VariableRepresentation.Load"));
			}
		}

		// PresentationRange
		private void LoadPresentationRange(XmlElement variableRepresentationElement)
		{
			XmlNodeList presentationRange = variableRepresentationElement.GetElementsByTagName("PresentationRange");
			if (presentationRange != null && presentationRange.Count != 0)
			{
				// Presentation Range Entries 
				// both minValue and maxValue are required
				if (((XmlElement)presentationRange[0]).HasAttribute("minValue") &&
					((XmlElement)presentationRange[0]).HasAttribute("maxValue"))
				{
					// found presentationRange
					//add presentation range
					SetMinMaxRange(XmlConvert.ToDouble(presentationRange[0].Attributes["minValue"].Value),
						XmlConvert.ToDouble(presentationRange[0].Attributes["maxValue"].Value));
				}
				else
				{
					throw(new System.ArgumentException(String.Format(Strings.UOMSPECRangeMissing, DomainID),
						"PresentationRange"));
				}
			}
		}

		// default list
		private void LoadDefaultList(XmlElement variableRepresentationElement)
		{
			XmlNodeList defaultList = variableRepresentationElement.GetElementsByTagName("UnitOfMeasureDefault");
			if (defaultList != null && defaultList.Count != 0)
			{
				foreach (XmlNode defaultNode in defaultList)
				{
					// Default List Entries 
					UnitOfMeasure referenceUnitOfMeasure = 
						RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[defaultNode.Attributes["unitOfMeasure"].Value];
					if (referenceUnitOfMeasure == null)
					{
						// invalid UnitOfMeasure DomainID, throw exception
						throw(new System.ArgumentException(Strings.InvalidXmlData, String.Format(
							 CultureInfo.CurrentCulture , Strings.DefaultDomainId, defaultNode.Attributes["unitOfMeasure"].Value)));
					}

					UnitOfMeasureSystem referenceUnitOfMeasureSystem =
						RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasureSystems[defaultNode.Attributes["unitOfMeasureSystem"].Value];

					// A default must name a system that the unit itself belongs to; an unknown
					// system ID reaches this check as whatever the manager's lookup returns.
					if (!referenceUnitOfMeasure.UnitOfMeasureSystems.Contains(referenceUnitOfMeasureSystem))
					{
						throw(new System.ArgumentException( String.Format( CultureInfo.CurrentCulture,
							Strings.InvalidUOMPreference,
							DomainID
							)));
					}

					// New Preference
					UnitOfMeasurePreference preference = new UnitOfMeasurePreference(
						this,
						referenceUnitOfMeasure, 
						referenceUnitOfMeasureSystem);

					// Found Unit of measure special properties
					if (defaultNode.Attributes.GetNamedItem("digits") != null)
					{
						// set preference digits
						preference.DecimalDigits = XmlConvert.ToInt16(defaultNode.Attributes["digits"].Value);
					}

					// Found Unit of measure special properties
					if (defaultNode.Attributes.GetNamedItem("decimal") != null)
					{
						// set preference decimals
						preference.FractionalDigits = XmlConvert.ToInt16(defaultNode.Attributes["decimal"].Value);
					}

					// min and max values are optional, the range is only set when both exist
					if(((XmlElement)defaultNode).HasAttribute("minValue") &&
						((XmlElement)defaultNode).HasAttribute("maxValue"))
					{
						// found presentationRange special
						//add presentation range to preference
						preference.SetMinMaxRange(XmlConvert.ToDouble(defaultNode.Attributes["minValue"].Value),
							XmlConvert.ToDouble(defaultNode.Attributes["maxValue"].Value));
					}

					// add unit of measure
					this.SetDefaultUnitOfMeasure(preference);
				}
			}
		}

		// preference list
		private void LoadPreferenceList(XmlElement variableRepresentationElement)
		{
			XmlNodeList preferenceList = variableRepresentationElement.GetElementsByTagName("UnitOfMeasurePreference");

			if (preferenceList != null && 0 < preferenceList.Count)
			{
				foreach (XmlNode preferenceNode in preferenceList)
				{
					// Preference List Entries
					UnitOfMeasure referenceUnitOfMeasure = 
						RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasures[preferenceNode.Attributes["unitOfMeasure"].Value];
					if (referenceUnitOfMeasure == null)
					{
						// invalid UnitOfMeasure DomainID, throw exception
						throw(new System.ArgumentException(Strings.InvalidXmlData, String.Format(
							CultureInfo.CurrentCulture,Strings.PreferenceUOMDomainId, preferenceNode.Attributes["unitOfMeasure"].Value)));
					}


					UnitOfMeasureSystem referenceUnitOfMeasureSystem =
						RallaRia.UnitSystem.UnitSystemManager.Instance.UnitOfMeasureSystems[preferenceNode.Attributes["unitOfMeasureSystem"].Value];
				
					if (!referenceUnitOfMeasure.UnitOfMeasureSystems.Contains(referenceUnitOfMeasureSystem))
					{
						throw(new System.ArgumentException(Strings.InvalidUOMPreference, DomainID));
					}

					// New Preference
					UnitOfMeasurePreference preference = new UnitOfMeasurePreference( this,
						referenceUnitOfMeasure, referenceUnitOfMeasureSystem);

					// Found Unit of measure special properties
					if (preferenceNode.Attributes.GetNamedItem("digits") != null)
					{
						// set preference digits
						preference.DecimalDigits = XmlConvert.ToInt16(preferenceNode.Attributes["digits"].Value);
					}

					// Found Unit of measure special properties
					if (preferenceNode.Attributes.GetNamedItem("decimal") != null)
					{
						// set preference decimals
						preference.FractionalDigits = XmlConvert.ToInt16(preferenceNode.Attributes["decimal"].Value);
					}

					// min and max values are optional, the range is only set when both exist
					if(((XmlElement)preferenceNode).HasAttribute("minValue") &&
						((XmlElement)preferenceNode).HasAttribute("maxValue"))
					{
						// found presentationRange special
						//add presentation range to preference
						preference.SetMinMaxRange(XmlConvert.ToDouble(preferenceNode.Attributes["minValue"].Value),
							XmlConvert.ToDouble(preferenceNode.Attributes["maxValue"].Value));
					}

					//add preference
					AddUOMToPreferenceCollection(preference);
				}
			}
		}

		// name element
		private void LoadNameElement(XmlElement variableRepresentationElement)
		{
			XmlNamespaceManager nsmgr = new XmlNamespaceManager(variableRepresentationElement.OwnerDocument.NameTable);
			nsmgr.AddNamespace("ns", "urn:schemas-rallaria-com:Representation");

			// Only the Name element for the current locale is read; a missing element makes
			// nameNode null and the cast below throws.
			XmlNode nameNode = variableRepresentationElement.SelectSingleNode("ns:Name[@locale='" +
				CurrentLocale + "']", nsmgr);

			// named element without default prefix, postfix, alternatelabel
			// there is just a text description for this unit of measure
			if (((XmlElement)nameNode).HasAttribute("prefix"))
			{
				_prefix = nameNode.Attributes["prefix"].Value;
			}

			if (((XmlElement)nameNode).HasAttribute("postfix"))
			{
				_postfix = nameNode.Attributes["postfix"].Value;
			}

			if (((XmlElement)nameNode).HasAttribute("alternateLabel"))
			{
				_alternateLabel = nameNode.Attributes["alternateLabel"].Value;
			}
		}

		#endregion

		#region ISerializable Implementation
		/// <summary>
		/// Required for custom serialization
		/// </summary> 
		[SecurityPermissionAttribute(SecurityAction.Demand, SerializationFormatter=true)]
		public void GetObjectData(SerializationInfo info, StreamingContext context) 
		{		
			// The domain ID is the only state written; it is the key the serializer uses to find
			// the instance again.
			info.AddValue("domainID", this.DomainID);
			// Redirects deserialization to VariableRepresentationSerializer, which acts as an
			// object reference; only the domain ID travels, not prefix, ranges or preferences.
			info.SetType(typeof(VariableRepresentationSerializer));
		}
		#endregion
	}
	#endregion

	#region Class VariableRepresentationSerializer

	/// <summary>
	/// Class used to serialize a VarriableRepresentation.
	/// </summary> 
	[Serializable]
	[PermissionSet(SecurityAction.Demand, Name="FullTrust")]
	[SecurityPermission(SecurityAction.LinkDemand, Flags=SecurityPermissionFlag.SerializationFormatter)]
	internal sealed class VariableRepresentationSerializer : IObjectReference, ISerializable 
	{

		private string _domainID;

		/// <summary>
		/// Prevents potential use of default constructor 
		/// </summary> 
		private VariableRepresentationSerializer(
			SerializationInfo info, 
			StreamingContext context) 
		{
			// Only the domain ID is kept; GetRealObject swaps this placeholder for the registered
			// representation.
			_domainID = info.GetString("domainID");
		}

		/// <summary>
		/// Gets the object from the RepresentationManager using the _domainID 
		/// loaded during serialization
		/// </summary>
		public object GetRealObject(StreamingContext context) 
		{		
			// Deserialization never rebuilds a representation; it resolves the stored domain ID
			// against the live manager, so the result is whatever instance is registered under
			// that ID at load time.
			return RepresentationManager.Instance.Representations[_domainID];
		}

		#region ISerializable Implementation
		/// <summary>
		/// Required for custom serialization
		/// </summary> 
		public void GetObjectData(
			SerializationInfo info, 
			StreamingContext context) 
		{		
		}
		#endregion
	}
	#endregion

}

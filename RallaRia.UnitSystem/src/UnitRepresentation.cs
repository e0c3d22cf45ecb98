using System;
using System.Xml;
using System.Collections;
using System.Globalization ;

namespace RallaRia.UnitSystem
{
	/// <summary>
	/// Summary description for UnitRepresentation.
	/// </summary>
	[Serializable]
	public class UnitRepresentation
	{
		/// <summary>
		/// The domain ID is the key this representation is stored under, so it must be non-empty
		/// and is fixed after construction.
		/// </summary>
		private string _domainID;
		private Hashtable _unitOfMeasures;
		private UnitType  _unitType;
		/// <summary>
		/// The manager link is not serialized, so after deserialization it is null and anything
		/// that reaches through UnitSystemManager needs it restored first.
		/// </summary>
		[NonSerialized]
		private UnitSystemManager _unitSystem;
		
		/// <summary>
		/// So that the user cannot call this constructor directly.
		/// </summary>
		private UnitRepresentation()
		{
		}

		/// <summary>
		/// Unit representations are held in a Hash table where the key is the DomainID.
		/// </summary>
		/// <param name="unitSystem">Can't be null</param>
		/// <param name="unitType">Can't be null</param>
		/// <param name="domainID">Can't be NULL</param>
		/// <exception cref = "System.ArgumentNullException">If unitSystem is null</exception>
		/// <exception cref = "System.ArgumentException">If domainID is Null</exception>
		public UnitRepresentation(UnitSystemManager unitSystem, UnitType unitType, string domainID)
		{
			// A null or empty domain ID is rejected below with ArgumentException rather than
			// ArgumentNullException, unlike the other two arguments.
			if(unitSystem == null)
			{
				throw new ArgumentNullException("unitSystem");
			}
			
			if(unitType == null)
			{
				throw new ArgumentNullException("unitType");
			}
			
			if(string.IsNullOrEmpty(domainID))
			{
				throw new ArgumentException(string.Format(Strings.RequiredArgumentData, "domainID"));
			}

			_domainID = domainID;
			_unitType = unitType;
			// Units of measure are keyed by their own domain ID, so each domain ID holds at most
			// one unit within a representation.
			_unitOfMeasures = new Hashtable(16);
			_unitSystem = unitSystem;
		}
		#region Properties
		/// <summary>
		/// Gets the UnitRepresentationID.
		/// </summary>
		public string DomainID
		{
			get
			{
				return _domainID;
			}
		}
		
		/// <summary>
		/// Gets the UnitType.
		/// </summary>
		public UnitType UnitType
		{
			get
			{
				return _unitType;
			}
		}

		/// <summary>
		/// Gets the Unit Of Measures.
		/// </summary>
		public virtual UnitOfMeasure[] UnitOfMeasures
		{
			get
			{
				UnitOfMeasure[] uomArray;
				// The values are copied under the table's lock so the caller gets a snapshot array
				// that later additions do not change.
				lock(_unitOfMeasures.SyncRoot)
				{
					uomArray = new UnitOfMeasure[_unitOfMeasures.Values.Count];
					_unitOfMeasures.Values.CopyTo(uomArray, 0);
				}
				return uomArray;
			}
		}

		public UnitSystemManager UnitSystemManager
		{
			get
			{
				return _unitSystem;
			}
		}
		#endregion

		#region Members
		/// <summary>
		/// Loads attribute values from xml into unit of measures.
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <exception cref="System.ArgumentNullException">XmlElement cannot be null</exception>
		/// <exception cref="System.Xml.XmlException"> If the Xml data doesn't supply all of the necessary data.</exception>
		internal virtual void Load(XmlElement xmlElement)
		{
			if(xmlElement==null)
			{
				throw new ArgumentNullException("xmlElement");
			}

			string	domainIDTemp;
			string	localeName = string.Empty;
			string	labelName = string.Empty;
			string	pluralName = string.Empty;
			// These locals are reset for each UnitOfMeasure element, so one unit's locale match or
			// en fallback never carries over to the next.
			bool	domainNameFound = false;
			
			string DomainNameDefaultLocale =  string.Empty;			
			string uomLabelDefaultLocale = string.Empty;			
			string uomPluralDefaultLocale = string.Empty;
			
			// GetElementsByTagName searches all descendants and returns an empty list rather than
			// null when none match, so no elements loads nothing without throwing.
			XmlNodeList uomXmlNodeList = xmlElement.GetElementsByTagName("UnitOfMeasure");
			if(uomXmlNodeList != null)
			{		
				foreach(XmlNode uomXmlNode in uomXmlNodeList)
				{
					if(uomXmlNode is XmlElement)
					{			
						domainNameFound = false;
						DomainNameDefaultLocale = string.Empty;
						uomLabelDefaultLocale = string.Empty;
						uomPluralDefaultLocale = string.Empty;

						//Load all the attributes off of the Unit Of Measure first (this is the base level)
						double scale = XmlConvert.ToDouble(uomXmlNode.Attributes["scale"].Value);
						// The scale and baseOffset attributes are required; if one is missing the
						// indexer returns null and reading its Value throws NullReferenceException
						// rather than XmlException.
						double baseOffset = XmlConvert.ToDouble(uomXmlNode.Attributes["baseOffset"].Value);			

						domainIDTemp = uomXmlNode.Attributes["domainID"].Value;
			
						XmlNodeList nameXmlNodeList = ((XmlElement)uomXmlNode).GetElementsByTagName("Name");
						foreach(XmlNode nameXmlNode in nameXmlNodeList)
						{			
							//Assign the default name for the default locale.
							if(CultureInfo.CurrentCulture.Name.StartsWith(nameXmlNode.Attributes["locale"].Value, true, CultureInfo.InvariantCulture))
							{
								localeName = nameXmlNode.InnerText;
								labelName = nameXmlNode.Attributes["label"].Value;
								pluralName = nameXmlNode.Attributes["plural"].Value;
								domainNameFound = true;
								break;
							}
							//Assign the default name for the default locale, but merely look for either en or en-US , to use as back up.
							else if(String.Compare(nameXmlNode.Attributes["locale"].Value, "en", true, CultureInfo.InvariantCulture) == 0 ||
									String.Compare(nameXmlNode.Attributes["locale"].Value, "en-US", true, CultureInfo.InvariantCulture) == 0)
							{							
								DomainNameDefaultLocale = nameXmlNode.InnerText;
								uomLabelDefaultLocale = nameXmlNode.Attributes["label"].Value;
								uomPluralDefaultLocale = nameXmlNode.Attributes["plural"].Value;
							}
						}

						//If the name for the default locale has been found, use it, otherwise
						//use the en (US) name, otherwise revert to the first name found 
						//for the unit of measure.
						if(!domainNameFound)
						{
							// With no current-culture match and no en fallback, the first Name
							// element is used; a unit with no Name elements at all throws here
							// because Item(0) returns null.
							if(String.Compare(DomainNameDefaultLocale, string.Empty, true, CultureInfo.InvariantCulture) == 0)
							{
								localeName = nameXmlNodeList.Item(0).InnerText;
								labelName = nameXmlNodeList.Item(0).Attributes["label"].Value;
								pluralName = nameXmlNodeList.Item(0).Attributes["plural"].Value;
							}
							else
							{
								localeName = DomainNameDefaultLocale;
								labelName = uomLabelDefaultLocale;
								pluralName = uomPluralDefaultLocale;
							}
						}

						// New units are scalars, and adding goes through AddUnitOfMeasure, so a
						// duplicate domain ID keeps the unit already stored.
						UnitOfMeasure uomUnitOfMeasure = new UnitOfMeasureScalar(UnitSystemManager, this, labelName, localeName, domainIDTemp, pluralName, scale, baseOffset);
						this.AddUnitOfMeasure(uomUnitOfMeasure);
					}
				}
			}
			else
			{
				throw new XmlException(string.Format(Strings.XMLMissingElements, "UnitOfMeasure"));
			}
		}

		/// <summary>
		/// Adds a unit of measure to the Unit Represetnation.
		/// </summary>
		/// <param name="unitOfMeasure"></param>
		/// <returns>Returns the Unit of Measure added to the UnitRepresentation, or if an Unit of Measure already exists with the same domainID, it returns the one that exists in the UnitRepresentation.</returns>
		/// <exception cref="System.ArgumentNullException">UnitMeasure cannot be null</exception>
		protected internal UnitOfMeasure AddUnitOfMeasure(UnitOfMeasure unitOfMeasure)
		{			
			if(unitOfMeasure == null)
			{
				throw new ArgumentNullException("unitOfMeasure");
			}

			lock(_unitOfMeasures.SyncRoot)
			{
				// Only the first unit seen for a domain ID is stored and cached; a later duplicate
				// is dropped and the stored one is returned instead.
				if(!_unitOfMeasures.Contains(unitOfMeasure.DomainID))
				{
					_unitOfMeasures[unitOfMeasure.DomainID] = unitOfMeasure;

					UnitSystemExtension usExt = new UnitSystemExtension(this.UnitSystemManager);

					//Cache the UOM in the Base System.
					usExt.CacheUnitOfMeasure(unitOfMeasure);
				}
			}
			return _unitOfMeasures[unitOfMeasure.DomainID] as UnitOfMeasure;
		}

		/// <summary>
		/// Converts the source to a specific unit, based on the destination's conversion equation.
		/// </summary>
		/// <param name="sourceUnitOfMeasureScalar">Needs to be a derivative of a unit of measure scalar</param>
		/// <param name="targetUnitOfMeasureComposite">Needs to be a derivative of a unit of measure composite</param>
		/// <param name="source"></param>
		/// <returns>double, conversion from the base unit of measure to the destinations</returns>
		/// <exception cref="UOMUnitRepresentationException">Unit represenations are not the same</exception>
		/// <exception cref="ArgumentNullException">The input parameters cannot be null</exception>
		internal double ConvertTo(UnitOfMeasureScalar sourceUnitOfMeasureScalar, UnitOfMeasureComposite targetUnitOfMeasureComposite, double source)
		{
			if(sourceUnitOfMeasureScalar==null)
			{
				throw new ArgumentNullException("sourceUnitOfMeasureScalar");
			}

			if(targetUnitOfMeasureComposite==null)
			{
				throw new ArgumentNullException("targetUnitOfMeasureComposite");
			}

			// The source must belong to this representation because its scale and offset are read
			// as this representation's conversion to base.
			if(sourceUnitOfMeasureScalar.UnitRepresentation != this)
			{
				throw new UOMUnitRepresentationException(Strings.UnitRepresentationDifferentThanCaller);
			}

			CompositeUnitRepresentation  targetUnitRepresentation = targetUnitOfMeasureComposite.UnitRepresentation as CompositeUnitRepresentation;

			double destination = 0;
			if(targetUnitRepresentation != null)
			{
				//Use the conversion of the composite type to convert to the composite's base conversion
				destination = (source * sourceUnitOfMeasureScalar.Scale + sourceUnitOfMeasureScalar.BaseOffset - targetUnitRepresentation.BaseOffset) / targetUnitRepresentation.Scale;

				//Now covert from the base conversion to the target unit of measure.
				destination = UnitOfMeasureComposite.Convert(targetUnitRepresentation.BaseConversionUnitOfMeasureComponents.ToArray(), targetUnitOfMeasureComposite.UnitOfMeasureComponents.ToArray(), destination);
			}
			else
			{
				throw new UOMUnitRepresentationException(Strings.TargetUnitRepresentationNULL);
			}
			return destination;
		}
	#endregion

		#region Overrides
		/// <summary>
		/// Returns a boolean whether or not the unit of measures are the same.
		/// </summary>
		/// <param name="unitRepresentation">Can be null</param>
		/// <returns>true if the unit representations are the same, otherwise false</returns>
		public bool IsSameUnitType(UnitRepresentation unitRepresentation)
		{
			// Two representations count as the same type only when they share the same UnitType
			// instance; a null argument gives false.
			bool areSame = (unitRepresentation != null && this.UnitType == unitRepresentation._unitType);
			return areSame; 
		}

		public override string ToString()
		{
			return this.DomainID;
		}

		#endregion
		
	}
}

/*
 * Composite units are built as products of other unit types raised to powers. Load reads the XML
 * component list into two index-aligned arrays: unit-type components, and the base unit of measure
 * for each component at the same power. On the first read of UnitOfMeasures, the code walks each
 * unit-of-measure system and enumerates, depth-first, every choice of one unit per component. Each
 * choice becomes a composite unit with a generated domain ID, label, name and plural, registered
 * both here and in that system. ConvertTo maps a composite value through the base-conversion units
 * and this representation's scale and offset into a composite or scalar target. The nested
 * collections read the arrays Load assigns, so Load has to run before them.
 */
using System;
using System.Xml;
using System.Collections;
using System.Text;
using System.Globalization ;

namespace RallaRia.UnitSystem
{
	/// <summary>
	/// Summary description for CompositeUnitRepresentation.
	/// </summary>
	[Serializable]
	public class CompositeUnitRepresentation : UnitRepresentation
	{
		#region Constants       
		/// <summary>
		/// Starting capacity for each of the six label, name and plural builders; a builder grows
		/// past it if a long composite needs more.
		/// </summary>
		private const int StringBuilderMax = 256;
		#endregion

		#region Attributes
		//Atrributes.
		private double  _scale;
		/// <summary>
		/// Added after multiplying by _scale, so a value v in base-conversion units becomes v *
		/// _scale + _baseOffset in ConvertTo.
		/// </summary>
		private double  _baseOffset;
		/// <summary>
		/// Filled by Load in XML order; its length is the recursion depth in RecurseUnitOfMeasures
		/// and the number of pairs in every generated composite.
		/// </summary>
		private UnitTypeComponent[]	_unitTypeComponents;
		/// <summary>
		/// Holds only a reference to this object, so it always reflects whatever array Load last
		/// assigned.
		/// </summary>
		public readonly UnitTypeComponentCollection UnitTypeComponents;


		//For the calculation.
		public readonly UnitOfMeasureComponentCollection	BaseConversionUnitOfMeasureComponents;
		/// <summary>
		/// Entry i is the base unit for _unitTypeComponents[i], carrying the same power; ConvertTo
		/// passes the whole array as the intermediate unit list.
		/// </summary>
		private UnitOfMeasureComponent[] _baseConversionUnitOfMeasureComponents;

		//This flag is needed to allow for composite Unit of measures to be created on the fly.
		private bool _createCompositeUOMs = true;
		#endregion

		#region Constructors
		/// <summary>
		/// Both component arrays stay null until Load runs, so composite creation and the
		/// collection views need Load first.
		/// </summary>
		public CompositeUnitRepresentation(UnitSystemManager unitSystem, UnitType unitType, string domainID, double scale, double baseOffset) : base(unitSystem, unitType, domainID)
		{
			// Zero is refused because ConvertTo divides by a target representation's Scale.
			if(scale==0)
			{
				throw new ArgumentException(Strings.InvalidArgument, "scale");
			}
			// Passing this lets each collection read the parent's private arrays on every call,
			// rather than copying them now.
			UnitTypeComponents = new UnitTypeComponentCollection(this);
			BaseConversionUnitOfMeasureComponents = new UnitOfMeasureComponentCollection(this);
			_scale = scale;
			_baseOffset = baseOffset;
		}
		#endregion Constructors

		#region Properties
			public double Scale
			{
				get
				{
					return _scale;
				}
			}

			public double BaseOffset
			{
				get
				{
					return _baseOffset;
				}
			}

			/// <summary>
			/// Composite units are generated lazily on the first read, not at construction or load.
			/// </summary>
			public override UnitOfMeasure[] UnitOfMeasures
			{
				get
				{
					// The flag is cleared only after creation succeeds, so a failed attempt is
					// retried on the next read; AddUnitOfMeasure returns the already-stored unit
					// for a repeated domain ID, so a retry adds no duplicates to this
					// representation.
					if(_createCompositeUOMs)
					{
						try
						{
							this.CreateUOMComposite();
						}
						catch (Exception ex)
						{
							// Any failure during creation is rethrown wrapped, with the cause kept
							// as the inner exception.
							throw new InvalidOperationException("CompositeRep-UnitOfMeasures", ex);
						}
						_createCompositeUOMs = false;
					}
					return base.UnitOfMeasures;
				}
			}

		#endregion

		#region Public Members
		#region Load

		//Loads the composite rep. from XML.
		/// <summary>
		/// Loads attribute values from xml into unit of measures.
		/// </summary>
		/// <param name="xmlElement"></param>
		/// <exception cref="System.ArgumentNullException">XmlElement cannot be null</exception>
		/// <exception cref="System.Xml.XmlException"> If the Xml data doesn't supply all of the necessary data.</exception>
		/// <exception cref="System.Xml.XmlException"> If the xml data doesn't supply all of the numeric fields.</exception>
		internal override void Load(XmlElement xmlElement)
		{
							
			// This override does not call the base Load, so no scalar UnitOfMeasure elements are
			// read for a composite representation.
			if(xmlElement==null)
			{
				throw new ArgumentNullException("xmlElement");
			}
			
			// GetElementsByTagName matches descendants at any depth, not only direct children.
			XmlNodeList unitTypeRefXmlNodeList = xmlElement.GetElementsByTagName("UnitTypeRef");
			if(unitTypeRefXmlNodeList == null)
			{
				throw new XmlException(string.Format(Strings.XMLMissingElements, "UnitTypeRef"));
			}

			ArrayList unitTypeComponents = new ArrayList(unitTypeRefXmlNodeList.Count);

			ArrayList uomComponents = new ArrayList(unitTypeRefXmlNodeList.Count);
			
			// Only element nodes become components; their document order fixes the component order
			// used everywhere else.
			foreach(XmlNode unitTypeRefXmlNode in unitTypeRefXmlNodeList)
			{
				if(unitTypeRefXmlNode is XmlElement)
				{					
					// A missing power attribute means the unit type appears once, as in a plain
					// numerator term.
					double power = 1;

					XmlAttribute xmlAttribute = unitTypeRefXmlNode.Attributes["power"];
					if(xmlAttribute != null)
					{
						// XmlConvert parses in XML number format regardless of culture, so "-2" or
						// "0.5" are read the same everywhere.
						power = XmlConvert.ToDouble(xmlAttribute.Value);
					}
					xmlAttribute = unitTypeRefXmlNode.Attributes["unitTypeRef"];
					// The referenced unit type must already be loaded in the manager; an unknown
					// reference yields null and is rejected.
					UnitType unitTypeTemp = this.UnitSystemManager.UnitTypes[xmlAttribute.Value];
					if(unitTypeTemp == null)
					{
						throw new XmlException(string.Format(Strings.DataNeedToBePredefined, "unitTypeRef"));
					}
					UnitTypeComponent unitTypeComponentTemp = new UnitTypeComponent(unitTypeTemp, power);
					unitTypeComponents.Add(unitTypeComponentTemp);

					// The base unit takes the power of its unit type, keeping the two lists
					// aligned by index and power.
					UnitOfMeasure uomComponentTemp = this.UnitSystemManager.UnitOfMeasures[unitTypeRefXmlNode.Attributes["baseUnitOfMeasureRef"].Value];
					if(uomComponentTemp == null)
					{
						throw new XmlException(string.Format(Strings.DataNeedToBePredefined, "baseUnitOfMeasureRef"));	
					}
					UnitOfMeasureComponent uomComponent = new UnitOfMeasureComponent(uomComponentTemp, unitTypeComponentTemp.Power);
					uomComponents.Add(uomComponent);

				}
			}
			// Both arrays are rebuilt from the same loop, so they always have equal length and
			// matching order.
			this._unitTypeComponents = unitTypeComponents.ToArray(typeof(UnitTypeComponent)) as UnitTypeComponent[];
			this._baseConversionUnitOfMeasureComponents = uomComponents.ToArray(typeof(UnitOfMeasureComponent)) as UnitOfMeasureComponent[];
		}
		#endregion


		/// <summary>
		/// This method assumes that the unitOfMeasureStack contains ALL of the unit of measures needed to construct the domain id, 
		/// label, name and pluralName
		/// </summary>
		/// <param name="unitOfMeasureSystem"></param>
		/// <param name="unitOfMeasureStack"></param>
		/// <returns></returns>
		internal UnitOfMeasure CreateNewUOMComposite(UnitOfMeasureSystem unitOfMeasureSystem, Stack unitOfMeasureStack)
		{
			// Stack.CopyTo writes in pop order, so arrPair[0] is the component pushed last, which
			// is the highest index.
			Pair[] arrPair = new Pair[unitOfMeasureStack.Count];
			unitOfMeasureStack.CopyTo(arrPair, 0);
			StringBuilder sbLabelNumerator = new StringBuilder(StringBuilderMax);
			StringBuilder sbNameNumerator = new StringBuilder(StringBuilderMax);
			StringBuilder sbPluralNumerator = new StringBuilder(StringBuilderMax);
			StringBuilder sbLabelDenominator = new StringBuilder(StringBuilderMax);
			StringBuilder sbNameDenominator = new StringBuilder(StringBuilderMax);
			StringBuilder sbPluralDenominator = new StringBuilder(StringBuilderMax);
			string newDomainID = String.Empty;
			// Each step prepends to the ID, which undoes the reversed order. For components m
			// (power 1) then s (power -2), arrPair is [s,-2; m,1] and the ID becomes "s-2", then
			// "m1s-2". A composite sub-unit is bracketed, as in "[x]2".
			foreach(Pair pairTemp in arrPair)
			{
				if(pairTemp.UnitOfMeasure.UnitRepresentation is CompositeUnitRepresentation)
				{
					newDomainID = string.Format("[{0}]{1}{2}", pairTemp.UnitOfMeasure.DomainID, System.Convert.ToString(pairTemp.Power), newDomainID);
				}
				else
				{
					newDomainID = string.Format("{0}{1}{2}", pairTemp.UnitOfMeasure.DomainID, System.Convert.ToString(pairTemp.Power), newDomainID);
				}

				// A power whose absolute value is 1 is written without an exponent; other powers
				// get "^n". Negative powers go to the denominator with the sign flipped, so -2
				// prints as "^2".
				if(1 == pairTemp.AbsPower)
				{   
					if(pairTemp.Power>0)
					{
						sbLabelNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.Label);
						sbNameNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.Name);
						sbPluralNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.PluralName);
					}
					else
					{
						sbLabelDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.Label);
						sbNameDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.Name);
						sbPluralDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0} ", pairTemp.UnitOfMeasure.Name);
					}
				}
				else
				{				
					// A power of 0 fails both tests and lands in the denominator as "^0".
					if(pairTemp.Power>0)
					{
						sbLabelNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.Label, pairTemp.Power);
						sbNameNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.Name, pairTemp.Power);
						sbPluralNumerator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.PluralName, pairTemp.Power);
					}
					else
					{
						sbLabelDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.Label, -pairTemp.Power);
						sbNameDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.Name, -pairTemp.Power);
						sbPluralDenominator.AppendFormat(CultureInfo.CurrentUICulture, "{0}^{1} ", pairTemp.UnitOfMeasure.Name, -pairTemp.Power);
					}
				}
			}
			// An empty stack leaves every builder empty, which GetUnitOfMeasureComposite rejects
			// with UOMUnitTypeException.
			UnitOfMeasureComposite uomComposite = GetUnitOfMeasureComposite(newDomainID, sbLabelDenominator, sbLabelNumerator, sbNameNumerator, sbNameDenominator, sbPluralNumerator, sbPluralDenominator);
			// Components are added in the same top-first order as the text was built, each through
			// AddToFront.
			foreach(Pair pairTemp in arrPair)
			{
				uomComposite.UnitOfMeasureComponents.AddToFront(pairTemp.UnitOfMeasure, pairTemp.Power);
			}
			// If a unit with this domain ID already exists, the stored one is returned and the new
			// object is dropped. The returned unit is the one added to the system and handed back.
			uomComposite = (UnitOfMeasureComposite)this.AddUnitOfMeasure(uomComposite);

			//Add to the access method to avoid troubles later.
			unitOfMeasureSystem.UnitOfMeasures.Add(uomComposite);
			return uomComposite;
		}

		/// <summary>
		/// This merely provides a way to call the constructor to get a composite unit of measur.
		/// </summary>
		/// <param name="newDomainID"></param>
		/// <param name="sbLabelDenominator"></param>
		/// <param name="sbLabelNumerator"></param>
		/// <param name="sbNameNumerator"></param>
		/// <param name="sbNameDenominator"></param>
		/// <param name="sbPluralNumerator"></param>
		/// <param name="sbPluralDenominator"></param>
		/// <returns></returns>
		/// <exception cref="UOMUnitTypeException">If the string builders are not initialized.</exception>
		public UnitOfMeasureComposite GetUnitOfMeasureComposite(string newDomainID ,StringBuilder sbLabelDenominator, StringBuilder sbLabelNumerator, StringBuilder sbNameNumerator, StringBuilder sbNameDenominator, StringBuilder sbPluralNumerator, StringBuilder sbPluralDenominator)
		{
			// Only the label builders' lengths choose the branch. For numerator "m " and
			// denominator "s^2 ", the label is "m/s^2". With only a denominator, the label is
			// "1/s^2" and the name is "per ..."; Trim removes the trailing space each append
			// leaves.
			string labelName;
			string name;
			string pluralName;
			// A denominator alone gives a label "1/den"; both sides give "num/den"; neither
			// side is an error.
			if(sbLabelDenominator.Length != 0)
			{
				if(sbLabelNumerator.Length != 0)
				{
					labelName = string.Format("{0}/{1}", sbLabelNumerator.ToString().Trim() , sbLabelDenominator.ToString().Trim());
					// Names and plurals join numerator and denominator with "per", not a slash,
					// unlike the label.
					name = string.Format("{0} per {1}", sbNameNumerator.ToString().Trim() , sbNameDenominator.ToString().Trim());
					pluralName = string.Format("{0} per {1}", sbPluralNumerator.ToString().Trim() , sbPluralDenominator.ToString().Trim());
				}
				else
				{
					labelName = string.Format("1/{0}", sbLabelDenominator.ToString().Trim());
					name = string.Format("per {0}", sbNameDenominator.ToString().Trim());
					pluralName = string.Format("per {0}", sbPluralDenominator.ToString().Trim());
				}

			}
			else
			{
				if(sbLabelNumerator.Length == 0)
				{
					// The message uses this representation's DomainID, not the generated
					// newDomainID.
					throw new UOMUnitTypeException(string.Format(Strings.NeitherNumeratorNorDenominator, DomainID));
				}
				labelName = sbLabelNumerator.ToString().Trim();
				name = sbNameNumerator.ToString().Trim();
				pluralName = sbPluralNumerator.ToString().Trim();
			}
			return new UnitOfMeasureComposite(UnitSystemManager, this, labelName, name, newDomainID ,pluralName);
		}


		/// <summary>
		/// Creates UOM composites, that haven't been create yet.
		/// </summary>
		internal void CreateUOMComposite()
		{
			// One composite is created per combination: two components with 3 and 4 units in a
			// system give 12. If a component's type has no units in a system, that system gets
			// none.
			ICollection unitOfMeasureSystems =  this.UnitSystemManager.UnitOfMeasureSystems;
			
			foreach(UnitOfMeasureSystem unitOfMeasureSystem in unitOfMeasureSystems)
			{
				//Figure all combinations of unit of measures for each unit of measure system.
				Stack unitOfMeasureStack = new Stack(this._unitTypeComponents.Length);
				RecurseUnitOfMeasures(unitOfMeasureSystem, unitOfMeasureStack, 0);
			}
		}

        /// <summary>
        /// Can Encapsulate, other conversions...
        /// </summary>
        /// <param name="sourceUnitOfMeasureComposite">Needs to be a derivative of a unit of measure composite</param>
        /// <param name="targetUnitOfMeasure">Needs to be a derivative of a unit of measure.</param>
        /// <param name="source"></param>
        /// <returns>returns target</returns>
        /// <exception cref="ArgumentNullException"/>
        /// <exception cref="UOMUnitTypeException"/>
        internal double ConvertTo(UnitOfMeasureComposite sourceUnitOfMeasureComposite, UnitOfMeasure targetUnitOfMeasure, double source)
		{
			// The source is first mapped onto this representation's base-conversion units. The
			// result is then scaled and offset into base terms, and finally mapped into the
			// target's terms.
			if(sourceUnitOfMeasureComposite == null)
			{
				throw new ArgumentNullException("sourceUnitOfMeasureComposite");
			}

			if(targetUnitOfMeasure == null)
			{
				throw new ArgumentNullException("targetUnitOfMeasure");
			}
			
			// Reference equality: the source must belong to this exact representation instance,
			// not just to the same unit type.
			if(sourceUnitOfMeasureComposite.UnitRepresentation != this)
			{
				throw new UOMUnitTypeException(string.Format(Strings.DifferentUnitType, "CompositeUnitRepresentation.ConvertTo()"));
			}


			double destination = UnitOfMeasureComposite.Convert(sourceUnitOfMeasureComposite.UnitOfMeasureComponents.ToArray(), _baseConversionUnitOfMeasureComponents, source);
			if(targetUnitOfMeasure.UnitRepresentation is CompositeUnitRepresentation)
			{
				CompositeUnitRepresentation  targetUnitRepresentation = targetUnitOfMeasure.UnitRepresentation as CompositeUnitRepresentation;

				// The value is carried into the target representation's base-conversion units.
				// With scale 2, offset 0, a target scale 4, offset 0 and a value of 10, this gives
				// (10*2 + 0 - 0) / 4 = 5.
				destination = (destination * _scale + _baseOffset - targetUnitRepresentation.BaseOffset) / targetUnitRepresentation.Scale;

				UnitOfMeasureComposite targetUnitOfMeasureComposite = targetUnitOfMeasure as UnitOfMeasureComposite;
				destination = UnitOfMeasureComposite.Convert(targetUnitRepresentation._baseConversionUnitOfMeasureComponents, targetUnitOfMeasureComposite.UnitOfMeasureComponents.ToArray(), destination);
			}		
			else if(targetUnitOfMeasure is UnitOfMeasureScalar)
			{
				//In otherwords, not composite but scalar unit of measure.

				UnitOfMeasureScalar targetUnitOfMeasureScalar = targetUnitOfMeasure as UnitOfMeasureScalar;

				// Same scaling as the composite branch, but a scalar target needs no final
				// component mapping.
				destination = (destination * _scale + _baseOffset - targetUnitOfMeasureScalar.BaseOffset) / targetUnitOfMeasureScalar.Scale;
			}
			return destination;
		}
		
		#endregion Public Members
		
		#region Private Members
		/// <summary>
		/// Important Dynamic Unit Creation Algorithm!
		/// recursively goes through units of measure using a tree-descending algorithm,
		/// and creates all the combination of unitOfMeasures for the given unit of measure system.
		/// </summary>
		/// <param name="unitOfMeasureSystem"></param>
		/// <param name="unitOfMeasureStack"></param>
		/// <param name="unitTypeComponentIndex"></param>
		private void RecurseUnitOfMeasures(UnitOfMeasureSystem unitOfMeasureSystem, Stack unitOfMeasureStack, int unitTypeComponentIndex)
		{
			if(unitOfMeasureSystem == null)
			{
				throw new ArgumentNullException("unitOfMeasureSystem", "RecurseUnitOfMeasures");
			}
			
			if(unitOfMeasureStack == null)
			{
				throw new ArgumentNullException("unitOfMeasureStack", "RecurseUnitOfMeasures");
			}

			// All components are chosen; the stack holds one pair per component, with component 0
			// at the bottom.
			if(unitTypeComponentIndex >= this._unitTypeComponents.Length)
			{
				this.CreateNewUOMComposite(unitOfMeasureSystem, unitOfMeasureStack);
			}
			else
			{
				Pair pair;
				UnitTypeComponent unitTypeComponentTemp = _unitTypeComponents[unitTypeComponentIndex];

				// Only units belonging to the current unit-of-measure system are candidates for
				// this component.
				UnitOfMeasure[] uomArrayTemp = unitTypeComponentTemp.UnitType.UnitOfMeasures[unitOfMeasureSystem];

				foreach(UnitOfMeasure uom in uomArrayTemp)
				{
					pair = new Pair(unitTypeComponentTemp, uom);
					// Push, recurse, then pop, so the stack is back to its earlier depth before
					// the next sibling unit is tried. Without the pop, later leaves would see
					// extra pairs.
					unitOfMeasureStack.Push(pair);

					RecurseUnitOfMeasures(unitOfMeasureSystem, unitOfMeasureStack, unitTypeComponentIndex+1);

					unitOfMeasureStack.Pop();
				}
			}
		}	
		#endregion
		
		#region Collections
		/// <summary>
		/// Read-only view: every member reads the parent's _unitTypeComponents at call time.
		/// </summary>
		[Serializable]
		public class UnitTypeComponentCollection : ICollection
		{
			private readonly CompositeUnitRepresentation _compositeUnitRepresentationParent;

			internal UnitTypeComponentCollection(CompositeUnitRepresentation compositeUnitRepresentationParent)
			{
				if(compositeUnitRepresentationParent==null)
				{
					throw new ArgumentNullException("compositeUnitRepresentationParent");
				}
				_compositeUnitRepresentationParent = compositeUnitRepresentationParent;
			}

			#region ICollection Members

			public bool IsSynchronized
			{
				get
				{
					return _compositeUnitRepresentationParent._unitTypeComponents.IsSynchronized;
				}
			}

			public int Count
			{
				get
				{
					return _compositeUnitRepresentationParent._unitTypeComponents.Length;
				}
			}

			public void CopyTo(Array array, int index)
			{
				_compositeUnitRepresentationParent._unitTypeComponents.CopyTo(array, index);
			}

			public void CopyTo(UnitTypeComponent[] unitTypeComponentArray, int index)
			{
				_compositeUnitRepresentationParent._unitTypeComponents.CopyTo(unitTypeComponentArray, index);
			}

			public object SyncRoot
			{
				get
				{
					return _compositeUnitRepresentationParent._unitTypeComponents.SyncRoot;
				}
			}

			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return _compositeUnitRepresentationParent._unitTypeComponents.GetEnumerator();
			}

			#endregion

			/// <summary>
			/// Linear search by reference equality on UnitType; the first match is returned, or
			/// null if there is none.
			/// </summary>
			public UnitTypeComponent this[UnitType unitType]
			{
				get
				{	
					if(unitType == null)
					{
						throw new ArgumentNullException("unitType"); 
					}	
					foreach(UnitTypeComponent unitTypeComponentTemp in _compositeUnitRepresentationParent._unitTypeComponents)
					{
						if(unitTypeComponentTemp.UnitType == unitType)
						{
							return unitTypeComponentTemp;
						}
					}
					return null;
				}
			}		
		}

		/// <summary>
		/// Read-only view over the base-conversion array, read at call time like
		/// UnitTypeComponentCollection.
		/// </summary>
		[Serializable]
		public class UnitOfMeasureComponentCollection : ICollection
		{
			private readonly CompositeUnitRepresentation _compositeUnitRepresentationParent;

			internal UnitOfMeasureComponentCollection(CompositeUnitRepresentation compositeUnitRepresentationParent)
			{            
				if(compositeUnitRepresentationParent==null)
				{
					throw new ArgumentNullException("compositeUnitRepresentationParent");
				}
				_compositeUnitRepresentationParent = compositeUnitRepresentationParent;
			}

			#region ICollection Members

			public bool IsSynchronized
			{
				get
				{
					return _compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.IsSynchronized;
				}
			}

			public int Count
			{
				get
				{
					return _compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.Length;
				}
			}

			public void CopyTo(Array array, int index)
			{
				_compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.CopyTo(array, index);
			}
			public void CopyTo(UnitOfMeasureComponent[] unitOfMeasureComponentArray, int index)
			{
				_compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.CopyTo(unitOfMeasureComponentArray, index);
			}

			public object SyncRoot
			{
				get
				{
					return _compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.SyncRoot;
				}
			}
			#endregion

			#region IEnumerable Members

			public IEnumerator GetEnumerator()
			{
				return _compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.GetEnumerator();
			}

			#endregion
			/// <summary>
			/// Returns a fresh array on each call, so callers such as ConvertTo can hold it without
			/// sharing the parent's array.
			/// </summary>
			public UnitOfMeasureComponent[] ToArray()
			{
				UnitOfMeasureComponent[] units = new UnitOfMeasureComponent[_compositeUnitRepresentationParent._baseConversionUnitOfMeasureComponents.Length];
				this.CopyTo(units, 0);
				return units;
			}
		}
		#endregion

	}
}

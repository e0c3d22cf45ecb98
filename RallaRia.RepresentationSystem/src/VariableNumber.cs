namespace RallaRia.RepresentationSystem
{
	using System;
	using System.Text;
	using System.Globalization;

	using RallaRia.UnitSystem;
	
	/// <summary>
	/// 
	/// <para><b>Namespace</b><br></br>
	/// <seealso cref="RallaRia.RepresentationSystem"/>
	/// </para>
	///
	/// Models a number that is Represented in a variable format.
	/// 
	/// <para><b>See Also:</b><br></br>
	/// <seealso cref="RallaRia.RepresentationSystem.IVariableNumber"/>
	/// </para>
	/// </summary>
	public class VariableNumber :
		IVariableNumber,			
		ICloneable,
		IComparable
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainTag">
		/// <para>
		/// Variable representation tag specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="sourceUnitOfMeasure">
		/// <para>
		/// This is the sourceValue unit of measure.
		/// </para>
		/// </param>
		/// <param name="sourceValue">
		/// <para>
		/// This is the sourceValue in unit of measure format.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">The object with the domainTag is not a variable representation class or the sourceUnitOfMeasure parameters don't match.</exception>
		/// <exception cref="ArgumentException">No such representation for this domainTag.</exception>
		/// <exception cref="ArgumentException">sourceUnitOfMeasure is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">sourceUnitOfMeasure is null.</exception>
		public VariableNumber(int variableRepresentationDomainTag, UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
		{
			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainTag];
			// A missing entry and a non-variable representation both end in the same
			// ArgumentException.
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationTag, variableRepresentationDomainTag), "variableRepresentationDomainTag");
			
            Initialize((VariableRepresentation)representation, sourceUnitOfMeasure, sourceValue);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainTag">
		/// <para>
		/// Variable representation tag specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UnitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">No such representation for this domainTag.</exception>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		public VariableNumber(int variableRepresentationDomainTag, BaseNumber baseNumber)
		{
			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainTag];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationTag, variableRepresentationDomainTag), "variableRepresentationDomainTag");
			
			Initialize((VariableRepresentation) representation, baseNumber);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainID">
		/// <para>
		/// Variable representation ID specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="sourceUnitOfMeasure">
		/// <para>
		/// This is the sourceValue unit of measure.
		/// </para>
		/// </param>
		/// <param name="sourceValue">
		/// <para>
		/// This is the sourceValue in unit of measure format.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">The object with the domainID is not a variable representation class or the sourceUnitOfMeasure parameters don't match.</exception>
		/// <exception cref="ArgumentException">sourceUnitOfMeasure is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentException">No such representation for this domainID.</exception>
		/// <exception cref="ArgumentException">variableRepresentationDomainID is null or empty.</exception>
		/// <exception cref="ArgumentNullException">sourceUnitOfMeasure is null.</exception>
		public VariableNumber(string variableRepresentationDomainID, UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
		{
			// An empty or null ID is rejected before the manager lookup is attempted.
			if (string.IsNullOrEmpty(variableRepresentationDomainID))
				throw new ArgumentException(Strings.InvalidArgument, string.Format("variableRepresentationDomainID: ${0}$", variableRepresentationDomainID));
		
			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainID];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationID, variableRepresentationDomainID), "variableRepresentationDomainID");
			
			// The cast uses "as", but the type check above guarantees a non-null result.
			Initialize(representation as VariableRepresentation, sourceUnitOfMeasure, sourceValue);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainID">
		/// <para>
		/// Variable representation ID specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UNitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentException">No such representation for this domainID.</exception>
		/// <exception cref="ArgumentException">variableRepresentationDomainID is null or empty.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		public VariableNumber(string variableRepresentationDomainID, BaseNumber baseNumber)
		{
			if (string.IsNullOrEmpty(variableRepresentationDomainID))
				throw new ArgumentException(Strings.InvalidArgument, string.Format("variableRepresentationDomainID: ${0}$", variableRepresentationDomainID));

			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainID];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationID, variableRepresentationDomainID), "variableRepresentationDomainID");
			
			Initialize(representation as VariableRepresentation, baseNumber);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentation">
		/// <para>
		/// Variable representation.
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UnitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		public VariableNumber(VariableRepresentation variableRepresentation, BaseNumber baseNumber)
		{
			Initialize(variableRepresentation, baseNumber);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentation">
		/// <para>
		/// Variable representation.
		/// </para>
		/// </param>
		public VariableNumber(VariableRepresentation variableRepresentation)
		{
			// Only the representation is stored. _baseNumber stays null until Clone assigns it, so
			// most members throw NullReferenceException until then.
			_variableRepresentation = variableRepresentation;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainTag">
		/// <para>
		/// Variable representation tag specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="sourceUnitOfMeasure">
		/// <para>
		/// This is the sourceValue unit of measure.
		/// </para>
		/// </param>
		/// <param name="sourceValue">
		/// <para>
		/// This is the sourceValue in unit of measure format.
		/// </para>
		/// </param>
		/// <param name="unitOfMeasureSystem">
		/// <para>
		/// This is the unit of measure set that the number is going to be output in.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">The object with the domainTag is not a variable representation class or the sourceUnitOfMeasure parameters don't match.</exception>
		/// <exception cref="ArgumentException">sourceUnitOfMeasure is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentException">No such representation for this domainTag.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">sourceUnitOfMeasure is null.</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public VariableNumber(int variableRepresentationDomainTag, UnitOfMeasure sourceUnitOfMeasure, double sourceValue, UnitOfMeasureSystem unitOfMeasureSystem)
		{
			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainTag];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationTag, variableRepresentationDomainTag), "variableRepresentationDomainTag");
			
			Initialize((VariableRepresentation)representation, sourceUnitOfMeasure, sourceValue);
			// The target system is applied after Initialize, so it replaces the default target
			// chosen there.
			SetTarget(unitOfMeasureSystem);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainTag">
		/// <para>
		/// Variable representation tag specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UnitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <param name="unitOfMeasureSystem">
		/// <para>
		/// This is the unit of measure set that the number is going to be output in.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">No such representation for this domainTag.</exception>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public VariableNumber(int variableRepresentationDomainTag, BaseNumber baseNumber, UnitOfMeasureSystem unitOfMeasureSystem)
		{
			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainTag];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationTag, variableRepresentationDomainTag), "variableRepresentationDomainTag");
			
			Initialize((VariableRepresentation) representation, baseNumber);
			SetTarget(unitOfMeasureSystem);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainID">
		/// <para>
		/// Variable representation ID specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="sourceUnitOfMeasure">
		/// <para>
		/// This is the sourceValue unit of measure.
		/// </para>
		/// </param>
		/// <param name="sourceValue">
		/// <para>
		/// This is the sourceValue in unit of measure format.
		/// </para>
		/// </param>
		/// <param name="unitOfMeasureSystem">
		/// <para>
		/// This is the unit of measure set that the number is going to be output in.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">The object with the domainID is not a variable representation class or the sourceUnitOfMeasure parameters don't match.</exception>
		/// <exception cref="ArgumentException">No such representation for this domainID.</exception>
		/// <exception cref="ArgumentException">variableRepresentationDomainID is null or empty.</exception>
		/// <exception cref="ArgumentNullException">sourceUnitOfMeasure is null.</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public VariableNumber(string variableRepresentationDomainID, UnitOfMeasure sourceUnitOfMeasure, double sourceValue, UnitOfMeasureSystem unitOfMeasureSystem)
		{
			if (string.IsNullOrEmpty(variableRepresentationDomainID))
				throw new ArgumentException(Strings.InvalidArgument, string.Format("variableRepresentationDomainID: ${0}$", variableRepresentationDomainID));

			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainID];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationID, variableRepresentationDomainID), "variableRepresentationDomainID");
			
			Initialize((VariableRepresentation)representation, sourceUnitOfMeasure, sourceValue);
			SetTarget(unitOfMeasureSystem);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentationDomainID">
		/// <para>
		/// Variable representation ID specified in the catalog in the 
		/// Personal Geo database module.
		/// </para>
		/// <para><b>See Also:</b><br></br>
		/// <seealso cref="RallaRia.RepresentationSystem.RepresentationManager.Representations"/>
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UnitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <param name="unitOfMeasureSystem">
		/// <para>
		/// This is the unit of measure set that the number is going to be output in.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">No such representation for this domainID.</exception>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentException">variableRepresentationDomainID is null or empty.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public VariableNumber(string variableRepresentationDomainID, BaseNumber baseNumber, UnitOfMeasureSystem unitOfMeasureSystem)
		{
			if (string.IsNullOrEmpty(variableRepresentationDomainID))
				throw new ArgumentException(Strings.InvalidArgument, string.Format("variableRepresentationDomainID: ${0}$", variableRepresentationDomainID));

			Representation representation = RepresentationManager.Instance.Representations[variableRepresentationDomainID];
			if (!(representation is VariableRepresentation))
				throw new ArgumentException(string.Format(Strings.InvalidRepresentationID, variableRepresentationDomainID), "variableRepresentationDomainID");

			Initialize((VariableRepresentation) representation, baseNumber);
			SetTarget(unitOfMeasureSystem);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentation">
		/// <para>
		/// Variable representation.
		/// </para>
		/// </param>
		/// <param name="baseNumber">
		/// <para>
		/// This is the instance of the <c>UnitSystem.BaseNumber</c>.
		/// </para>
		/// </param>
		/// <param name="unitOfMeasureSystem">
		/// <para>
		/// This is the unit of measure set that the number is going to be output in.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">baseNumber is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">baseNumber is null.</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public VariableNumber(VariableRepresentation variableRepresentation, BaseNumber baseNumber, UnitOfMeasureSystem unitOfMeasureSystem)
		{
			Initialize(variableRepresentation, baseNumber);
			SetTarget(unitOfMeasureSystem);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="RallaRia.RepresentationSystem.VariableNumber"/> class.
		/// </summary>
		/// <param name="variableRepresentation">
		/// <para>
		/// Variable representation.
		/// </para>
		/// </param>
		/// <param name="sourceUnitOfMeasure">
		/// <para>
		/// This is the sourceValue unit of measure.
		/// </para>
		/// </param>
		/// <param name="sourceValue">
		/// <para>
		/// This is the sourceValue in unit of measure format.
		/// </para>
		/// </param>
		/// <exception cref="ArgumentException">sourceUnitOfMeasure is not of the same unit type as the variable representation.</exception>
		/// <exception cref="ArgumentNullException">variableRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">sourceUnitOfMeasure is null.</exception>
		public VariableNumber(VariableRepresentation variableRepresentation, UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
		{
			Initialize(variableRepresentation, sourceUnitOfMeasure, sourceValue);
		}

		/// <summary>
		/// Inits the variable number using the default targetUnitOfMeasurePreference per the variable number instance
		/// </summary>
		/// <param name="variableRepresentation">variableRepresentation</param>
		/// <param name="sourceUnitOfMeasure">sourceUnitOfMeasure</param>
		/// <param name="sourceValue">sourceValue</param>
		private void Initialize(VariableRepresentation variableRepresentation, UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
		{
			if (variableRepresentation == null)
				throw new ArgumentNullException("variableRepresentation");

			if (sourceUnitOfMeasure == null)
				throw new ArgumentNullException("sourceUnitOfMeasure");

			_variableRepresentation = variableRepresentation;
			// A unit-type check follows the null checks so that a mismatched unit fails before any
			// BaseNumber is created.
			if (sourceUnitOfMeasure.UnitType != _variableRepresentation.UnitType)
				throw new ArgumentException(Strings.InvalidUnitType, string.Format(CultureInfo.CurrentCulture, Strings.AndParameters, sourceUnitOfMeasure.UnitType, _variableRepresentation.UnitType));

			// The source unit passes through GetUnitOfMeasure so that the domain-specific unit
			// rebuild also applies to the stored source.
			_baseNumber = new BaseNumber(sourceValue, GetUnitOfMeasure(sourceUnitOfMeasure));
			// Reading TargetUnitOfMeasurePreference here triggers the lazy SetTarget, which needs
			// _variableRepresentation and _baseNumber assigned on the lines above. This line must
			// stay after them.
			UnitOfMeasurePreference defaultPreference = ((VariableRepresentation)Representation).UnitOfMeasureDefaults[TargetUnitOfMeasurePreference.UnitOfMeasureSystem];
			// The target unit comes from the representation's default for the chosen system, not
			// from the source unit. A freshly built number therefore displays in the default unit.
			_baseNumber.SetTarget(TargetUnitOfMeasurePreference.UnitOfMeasureSystem, GetUnitOfMeasure(defaultPreference.UnitOfMeasure));
		}

		/// <summary>
		/// Inits the variable number using the default targetUnitOfMeasurePreference per the variable number instance
		/// </summary>
		/// <param name="variableRepresentation">variableRepresentation</param>
		/// <param name="baseNumber">sourceValue</param>
		private void Initialize(VariableRepresentation variableRepresentation, BaseNumber baseNumber)
		{
			if (variableRepresentation == null)
				throw new ArgumentNullException("variableRepresentation");

			if (baseNumber == null)
				throw new ArgumentNullException("baseNumber");

			// Unlike the other Initialize, this one never calls SetTarget. The target is resolved
			// lazily on first access through _targetNotSet.
			if (!baseNumber.SourceUnitOfMeasure.UnitType.Equals(variableRepresentation.UnitType))
				throw new ArgumentException(string.Format(Strings.InvalidUnitType, variableRepresentation.DomainID), string.Format(CultureInfo.CurrentCulture, Strings.AndParameters, variableRepresentation.DomainID, baseNumber.SourceUnitOfMeasure.Name));

			_variableRepresentation = variableRepresentation;
			_baseNumber = baseNumber;
		}

        /// <summary>
        /// Determines whether the first and the second number are equal, within an epsilon range
        /// </summary>
        /// <param name="firstNumber">The first number to compare.</param>
        /// <param name="secondNumber">The second number to compare.</param>
        /// <returns><c>true</c> if the first number and the second number are within the epsilon range; otherwise, <c>false</c>.</returns>
        private bool ToleranceEquality(double firstNumber, double secondNumber)
        {
            return Math.Abs(firstNumber - secondNumber) <= _epsilon;
        }

		/// <summary>
		/// Sets the Target UOM and UOMP.
		/// </summary>
		private void SetTarget()
		{
			// The existing target unit is preferred over the source unit. A BaseNumber passed in
			// with a target already set therefore keeps that target's system.
			if (_baseNumber.TargetUnitOfMeasure != null)
				SetTargetPreference(_baseNumber.TargetUnitOfMeasure);
			else
				SetTargetPreference(_baseNumber.SourceUnitOfMeasure);

			// The target unit is taken from the chosen preference rather than from the unit that
			// selected it. This also reapplies the domain-specific rebuild.
			SetTargetUOM(TargetUOMPreference.UnitOfMeasure);
			// The flag is cleared only after both the preference and the unit are set. Any
			// property read during those calls re-enters SetTarget while the flag is still true.
			_targetNotSet = false;
		}

		/// <summary>
		/// Sets the target UOM.
		/// </summary>
		/// <param name="initialTargetUom">The initial Target UOM.</param>
		private void SetTargetUOM(UnitOfMeasure initialTargetUom)
		{
			_baseNumber.TargetUnitOfMeasure = GetUnitOfMeasure(initialTargetUom);
		}

		/// <summary>
		/// Returns the setup units of measure enrum.
		/// </summary>
		/// <param name="currentUnitOfMeasure">The current unit of measure.</param>
		/// <returns>The setup units of measure enrum.</returns>
		private UnitOfMeasure GetUnitOfMeasure(UnitOfMeasure currentUnitOfMeasure)
		{
			// For this domain tag, every unit is rebuilt as a scalar with the same scale but an
			// offset of 0.0. The cast throws InvalidCastException if the unit is not a
			// UnitOfMeasureScalar.
			if (_variableRepresentation.DomainTag == ProperFractionDomainTag)
			{
				UnitOfMeasureScalar scalarCurrentUnitOfMeasure = (UnitOfMeasureScalar) currentUnitOfMeasure;
				UnitOfMeasureScalar newUnitOfMeasureScalar = new UnitOfMeasureScalar(scalarCurrentUnitOfMeasure.UnitSystemManager, scalarCurrentUnitOfMeasure.UnitRepresentation, scalarCurrentUnitOfMeasure.Label, scalarCurrentUnitOfMeasure.Name, scalarCurrentUnitOfMeasure.DomainID, scalarCurrentUnitOfMeasure.PluralName, scalarCurrentUnitOfMeasure.Scale, 0.0);
				// The unit-system membership is shared with the original, so preference lookups by
				// system still match the rebuilt unit.
				newUnitOfMeasureScalar.UnitOfMeasureSystems = scalarCurrentUnitOfMeasure.UnitOfMeasureSystems;
				currentUnitOfMeasure = newUnitOfMeasureScalar;
			}
			return currentUnitOfMeasure;
		}

		/// <summary>
		/// Sets the target preference.
		/// </summary>
		/// <param name="unitOfMeasure">The unit of measure.</param>
		private void SetTargetPreference(UnitOfMeasure unitOfMeasure)
		{
			if (unitOfMeasure == null)
				throw new ArgumentNullException("unitOfMeasure");

			// The lookups run in a fixed order and the first match wins. The order is: defaults
			// keyed by preference, then preferences keyed by preference, then defaults keyed by
			// system, then preferences keyed by system and unit, then the first default of any
			// kind. Reordering them changes which preference a number gets when several would
			// match.
			if (!FindTargetPreferenceFromDefaultPath1(unitOfMeasure) && !FindTargetPreferenceFromPreferencePath1(unitOfMeasure) && !FindTargetPreferenceFromDefaultPath2(unitOfMeasure) && 
				!FindTargetPreferenceFromPreferencePath2(unitOfMeasure))
				FindTargetPreferenceFromDefaultPath3();
		}

		private bool FindTargetPreference(UnitOfMeasureSystem unitOfMeasureSystem)
		{
			bool found = false;
			// A system with no default returns false and leaves the current preference unchanged.
			if (_variableRepresentation.UnitOfMeasureDefaults.Contains(unitOfMeasureSystem))
			{
				TargetUOMPreference = _variableRepresentation.UnitOfMeasureDefaults[unitOfMeasureSystem];
				found = true;
			}
			return found;
		}

		private bool FindTargetPreferenceFromDefaultPath1(UnitOfMeasure unitOfMeasure)
		{
			bool found = false;
			//find targetPreferenceDefault based on a UOMSet for the unitOfMeasure
			foreach (UnitOfMeasureSystem unitOfMeasureSystem in unitOfMeasure.UnitOfMeasureSystems)
			{
				UnitOfMeasurePreference uomPreference = new UnitOfMeasurePreference(_variableRepresentation, unitOfMeasure, unitOfMeasureSystem);
				if (_variableRepresentation.UnitOfMeasureDefaults.Contains(uomPreference))
				{
					// The match is tested with a full preference, but the stored value is read by
					// system alone. The preference kept is therefore the system's default, not
					// necessarily one for this exact unit.
					TargetUOMPreference = _variableRepresentation.UnitOfMeasureDefaults[unitOfMeasureSystem];
					found = true;
					break;
				}
			}
			return found;
		}

		private bool FindTargetPreferenceFromDefaultPath2(UnitOfMeasure unitOfMeasure)
		{
			bool found = false;
			//look for default vs Preference by seeing if UOMP defaults contains a just the UOMSet
			foreach (UnitOfMeasureSystem unitOfMeasureSystem in unitOfMeasure.UnitOfMeasureSystems)
			{
				if (_variableRepresentation.UnitOfMeasureDefaults.Contains(unitOfMeasureSystem))
				{
					TargetUOMPreference = _variableRepresentation.UnitOfMeasureDefaults[unitOfMeasureSystem];
					found = true;
					break;
				}
			}
			return found;
		}

		private bool FindTargetPreferenceFromDefaultPath3()
		{
			bool found = false;
			// With no defaults, nothing is assigned and false is returned.
			if (_variableRepresentation.UnitOfMeasureDefaults.Count != 0)
			{
				System.Collections.IDictionaryEnumerator defaultMEnumerator =
					(System.Collections.IDictionaryEnumerator)_variableRepresentation.UnitOfMeasureDefaults.GetEnumerator();
				// The first entry the enumerator yields is used. Which default that is depends on
				// the collection's enumeration order, not on the unit.
				defaultMEnumerator.MoveNext();
				TargetUOMPreference = defaultMEnumerator.Value as UnitOfMeasurePreference;
				found = true;
			}
			return found;
		}

		private bool FindTargetPreferenceFromPreferencePath1(UnitOfMeasure unitOfMeasure)
		{
			bool found = false;
			foreach (UnitOfMeasureSystem unitOfMeasureSystem in unitOfMeasure.UnitOfMeasureSystems)
			{
				UnitOfMeasurePreference uomPreference = new UnitOfMeasurePreference(_variableRepresentation, unitOfMeasure, unitOfMeasureSystem);
				if (_variableRepresentation.UnitOfMeasurePreferences.Contains(uomPreference))
				{
					TargetUOMPreference = _variableRepresentation.UnitOfMeasurePreferences[uomPreference];
					found = true;
					break;
				}
			}
			return found;
		}

		private bool FindTargetPreferenceFromPreferencePath2(UnitOfMeasure unitOfMeasure)
		{
			bool found = false;
			foreach (UnitOfMeasureSystem unitOfMeasureSystem in unitOfMeasure.UnitOfMeasureSystems)
			{
				if (_variableRepresentation.UnitOfMeasurePreferences.Contains(unitOfMeasureSystem, unitOfMeasure))
				{
					System.Collections.IEnumerator uomPreferenceEnumerator =
						_variableRepresentation.UnitOfMeasurePreferences[unitOfMeasureSystem].Values.GetEnumerator();
					// The first preference listed under the system is taken once the system and
					// unit pair is known to exist in the collection.
					uomPreferenceEnumerator.MoveNext();
					TargetUOMPreference = uomPreferenceEnumerator.Current as UnitOfMeasurePreference;
					found = true;
					break;
				}
			}
			return found;
		}

		private const int ProperFractionDomainTag = 308;

		/// <summary>
		/// Every public accessor that depends on the target checks this flag first. The target
		/// preference is then chosen the first time it is needed rather than at construction.
		/// </summary>
		private bool _targetNotSet = true;
		/// <summary>
		/// This is the absolute tolerance used by IsEqual and the range check. It does not scale
		/// with magnitude: 1e9 and 1e9 + 1e-7 compare unequal.
		/// </summary>
		private double _epsilon = 0.00000001;

		/// <summary>
		/// Copares two values after rounding up given fractional digits
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if [are equal after rounding up] [the specified first value]; otherwise, <c>false</c>.
		/// </returns>
		private bool AreEqualAfterRoundingUp(double firstValue, double secondValue)
		{
			// Both sides are rounded with Math.Round's default banker's rounding. At two digits,
			// 2.345 and 2.355 become 2.34 and 2.36.
			return Math.Round(firstValue, FractionalDigits) == Math.Round(secondValue, FractionalDigits);
		}

		/// <summary>
		/// Gets the TargetUnitOfMeasurePreference that this instance is set to.  If none has been set, this property
		/// will set the TargetUnitOfMeasurePreference based on the value assigned and the target UnitOfMeasureSystem
		/// currently selected.
		/// </summary>
		public UnitOfMeasurePreference TargetUnitOfMeasurePreference
		{
			get
			{
				if(_targetNotSet)
					SetTarget();
				return TargetUOMPreference;
			}
		}

		///<summary>
		/// Returns the unitLabelString for the SourceUnitOfMeasure, whose label field is abbreviated properly for screen print.
		///</summary>
		public string SourceUnitLabel
		{
			get
			{
				return _baseNumber.SourceUnitOfMeasure.Label;
			}
		}

		///<summary>
		/// Returns the unitLabelString for the Target UnitOfMeasure, whose label field is abbreviated properly for screen print.
		///</summary>
		public string TargetUnitLabel
		{
			get
			{
				if (_targetNotSet)
					SetTarget();
				// An alternate label on the representation overrides every unit's own label.
				if (_variableRepresentation.AlternateLabel.Length == 0)
					return _baseNumber.TargetUnitOfMeasure.Label;
				else
					return _variableRepresentation.AlternateLabel;
			}
		}

		#endregion

		#region Public Indexers

		/// <summary>
		/// Get the source value in the given unitOfMeasure.
		/// </summary>
		public double this[UnitOfMeasure unitOfMeasure]
		{
			get
			{
				if (unitOfMeasure == null)
					throw new ArgumentNullException("unitOfMeasure");

				// The source value is converted directly, so the target unit and preference play
				// no part.
				return SourceUnitOfMeasure.ConvertTo(unitOfMeasure, SourceValue);
			}
		}

		#endregion
		
		#region Public Methods
		
		/// <summary>
		/// Divide to number.
		/// </summary>
		/// <param name="number">
		/// <para>
		/// The number used as a denominator.
		/// </para>
		/// </param>
		/// <param name="resultRepresentation">
		/// <para>
		/// This is the variable representation of the resulting new number.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// Returns a new instance of a variable number class contains both numbers divided.
		/// <c>IVariableNumber</c> 
		/// </para>
		/// </returns>
		/// <remarks>
		/// <para>
		/// UOMSet is assumed to be GeoPrimary.  This method will use the current
		/// Source Unit Of Measure Preference belonging to the instance of the 
		/// Variable Number class as well as position index 0 from the dimension object - it will perform checking 
		/// to insure that both source unit of measures have the same unit type.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException"><c>number</c> is null.</exception>
		/// <exception cref="ArgumentNullException"><c>resultRepresentation</c> is null.</exception>
		public IVariableNumber Divide(INumber number, VariableRepresentation resultRepresentation)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			if (resultRepresentation == null)
				throw new ArgumentNullException("resultRepresentation");

			// The result takes its display default from the same system as this number's target
			// preference. This throws if the result representation has no default for that system.
			UnitOfMeasurePreference defaultPreference = resultRepresentation.UnitOfMeasureDefaults[TargetUnitOfMeasurePreference.UnitOfMeasureSystem];
			
			UnitOfMeasure targetUnitOfMeasure;
			short t_fractionalDigits, t_decimalDigits;
			resultRepresentation.GetUnitOfMeasureSpec(out targetUnitOfMeasure, out t_fractionalDigits, out t_decimalDigits);
			// Division is computed into the unit from the result representation's spec. The
			// returned digit counts are not used.
			BaseNumber result = BaseNumber.Divide(this, number, targetUnitOfMeasure);
			// The target is set before the new VariableNumber wraps the result, so the lazy target
			// selection keeps this default's system.
			result.TargetUnitOfMeasure = defaultPreference.UnitOfMeasure;
			return new VariableNumber(resultRepresentation, result);
		}

		/// <summary>
		/// Divides to number.
		/// </summary>
		/// <param name="numerator">
		/// <para>
		/// The number used as a numerator.
		/// </para>
		/// </param>
		/// <param name="denominator">
		/// <para>
		/// The number used as a denominator.
		/// </para>
		/// </param>
		/// <param name="resultRepresentation">
		/// <para>
		/// This is the variable representation of the resulting new number.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// <c>Variable Number</c> 
		/// </para>
		/// </returns>
		/// <remarks>
		/// <para>
		/// UOMSet is assumed to be GeoPrimary.  This method will use the current
		/// Source Unit Of Measure Preference belonging to the instance of the 
		/// Variable Number class as well as position index 0 from the dimension object - it will perform checking 
		/// to insure that both source unit of measures have the same unit type.
		/// </para>
		/// </remarks>
		/// <exception cref="ArgumentNullException"><c>denominator</c> is null.</exception>
		/// <exception cref="ArgumentNullException"><c>resultRepresentation</c> is null.</exception>
		public static IVariableNumber Divide(INumber numerator, INumber denominator, VariableRepresentation resultRepresentation)
		{
			// The numerator is not checked here, so a null numerator is passed on to
			// BaseNumber.Divide.
			if (denominator == null)
				throw new ArgumentNullException("denominator");

			if (resultRepresentation == null)
				throw new ArgumentNullException("resultRepresentation");

			UnitOfMeasure targetUnitOfMeasure;
			short t_fractionalDigits, t_decimalDigits;
			resultRepresentation.GetUnitOfMeasureSpec(out targetUnitOfMeasure, out t_fractionalDigits, out t_decimalDigits);
			BaseNumber result = BaseNumber.Divide(numerator, denominator, targetUnitOfMeasure);
			return new VariableNumber(resultRepresentation, result);
		}

		/// <summary>
		/// Multiplys to number.
		/// </summary>
		/// <remarks>
		/// <para>
		/// UOMSet is assumed to be GeoPrimary.  This method will use the current
		/// Source Unit Of Measure Preference belonging to the instance of the 
		/// Variable Number class as well as position index 0 from the dimension object - it will perform checking 
		/// to insure that both source unit of measures have the same unit type.
		/// </para>
		/// </remarks>
		/// <param name="number">
		/// <para>
		/// The number multiplier.
		/// </para>
		/// </param>
		/// <param name="resultRepresentation">
		/// <para>
		/// This is the variable representation of the resulting new number.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// The product of the two numbers.
		/// <c>IVariableNumber</c> 
		/// </para>
		/// </returns>
		/// <exception cref="ArgumentNullException">resultRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">number is null.</exception>
		public IVariableNumber Multiply(INumber number, VariableRepresentation resultRepresentation)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			if (resultRepresentation == null)
				throw new ArgumentNullException("resultRepresentation");

			UnitOfMeasurePreference defaultPreference = resultRepresentation.UnitOfMeasureDefaults[TargetUnitOfMeasurePreference.UnitOfMeasureSystem];
			BaseNumber result = BaseNumber.Multiply(this, number);
			result.TargetUnitOfMeasure = defaultPreference.UnitOfMeasure;
			return new VariableNumber(resultRepresentation, result);
		}

		/// <summary>
		/// multiplys the two numbers.
		/// </summary>
		/// <remarks>
		/// <para>
		/// The product is computed in the first unit of measure of the result representation's unit type.
		/// </para>
		/// </remarks>
		/// <param name="number1">
		/// <para>
		/// The multiplier.
		/// </para>
		/// </param>
		/// <param name="number2">
		/// <para>
		/// The multiplier.
		/// </para>
		/// </param>
		/// <param name="resultRepresentation">
		/// <para>
		/// This is the variable representation of the resulting new number.
		/// </para>
		/// </param>
		/// <returns>
		/// <para>
		/// The product of the two numbers.
		/// <c>VariableNumber</c> 
		/// </para>
		/// </returns>
		/// <exception cref="ArgumentNullException">resultRepresentation is null.</exception>
		/// <exception cref="ArgumentNullException">number2 is null.</exception>
		/// <exception cref="ArgumentNullException">number1 is null.</exception>
		public static IVariableNumber Multiply(INumber number1, INumber number2, VariableRepresentation resultRepresentation)
		{
			// number2 is checked before number1, so when both are null the exception names
			// number2.
			if (number2 == null)
				throw new ArgumentNullException("number2");

			if (number1 == null)
				throw new ArgumentNullException("number1");

			if (resultRepresentation == null)
				throw new ArgumentNullException("resultRepresentation");

			// The product is computed in the first unit listed for the result's unit type.
			BaseNumber result = BaseNumber.Multiply(number1, number2, resultRepresentation.UnitType.UnitOfMeasures[0]);
			return new VariableNumber(resultRepresentation, result);
		}

		#endregion

		#region Public Properties

		/// <summary>
		/// <para>
		/// Get or Set the number of digits that follow the decimal point in the output format of the number.  This
		/// is dependent on <c>UnitOfMeasurePreference</c> for this instance.  This property bubbles up to
		/// the <c>TargetUnitOfMeasurePreference</c> - all functions that use this indirect access
		/// property will accept the overrides set there.  That includes the basic <c>ToString()</c> and
		/// <c>ToString(bool appendUnitsLabel)</c>.
		/// </para>
		/// </summary>
		/// <value>
		/// <para>A property of type short.</para>
		/// </value>	
		/// <returns>The number of digits that follow the decimal point in the output format of the number.</returns>
		/// <remarks>No remarks</remarks>
		public short FractionalDigits
		{
			get
			{
				if(_targetNotSet)
					SetTarget();
				return TargetUnitOfMeasurePreference.FractionalDigits;
			}
			set
			{
				if(_targetNotSet)
					SetTarget();
				// The preference object is shared with the representation's collections, so this
				// setting applies to every number that uses that preference.
				TargetUnitOfMeasurePreference.FractionalDigits = value;
			}
		}

		public short DecimalDigits
		{
			get
			{
				if(_targetNotSet)
					SetTarget();
				return TargetUnitOfMeasurePreference.DecimalDigits;
			}
			set
			{
				if(_targetNotSet)
					SetTarget();
				TargetUnitOfMeasurePreference.DecimalDigits = value;
			}
		}

		public bool ThousandsSeparator
		{
			get
			{
				if(_targetNotSet)
					SetTarget();
				return TargetUnitOfMeasurePreference.ThousandSeparator;
			}
			set
			{
				if(_targetNotSet)
					SetTarget();
				// The getter reads the preference's flag, but the setter writes the
				// representation's flag. Formatting reads the representation's flag, so every
				// number that shares the representation is affected.
				_variableRepresentation.ThousandSeparator = value;
			}
		}

		/// <summary>
		/// This method adds <c>BaseNumber</c> types.  <c>value</c> must have identical UnitOfMeasure and
		/// background and this operation is done in place.
		/// </summary>
		/// <param name="number">The number that is to be added.</param>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		public void AddInPlace(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			// Both operands must hold values. A null number has no value to convert.
			if (this.IsNull || number.IsNull)
				throw new ArgumentException("VariableNumber.Add - neither number can be null.");

			UnitOfMeasure initialUnitOpfMeasure = number.TargetUnitOfMeasure;
			// The other number's target is switched to this number's source unit so that
			// TargetValue arrives already converted. The original target is restored afterwards.
			number.TargetUnitOfMeasure = SourceUnitOfMeasure;
			SetSource(SourceUnitOfMeasure, SourceValue + number.TargetValue);
			// The other number's target is restored only on success. If SetSource throws, the
			// argument keeps this number's source unit as its target.
			number.TargetUnitOfMeasure = initialUnitOpfMeasure;
		}

		/// <summary>
		/// This method adds value.  <c>value</c> must have identical UnitOfMeasure and
		/// background.  This operation is done in place.
		/// </summary>
		/// <param name="number">The number that is to be added</param>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		public void AddInPlace(double number)
		{
			if (this.IsNull)
				throw new ArgumentException("VariableNumber.Add - this intance of INumber can be null.");

			// The double is taken to be in this number's target unit and is converted to the
			// source unit before adding. For example, with source metres and target feet,
			// AddInPlace(1) adds about 0.3048 m.
			this.SetSource(this.SourceUnitOfMeasure, this.SourceValue + this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
		}

		/// <summary>
		/// This method subtracts <c>BaseNumber</c> types.  <c>value</c> must have identical 
		/// UnitOfMeasure and background and this operation is done in place.
		/// </summary>
		/// <param name="number">The number that is to be subtracted.</param>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		public void SubtractInPlace(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			if (this.IsNull || number.IsNull)
				throw new ArgumentException("VariableNumber.Add - neither number can be null.");
			
			UnitOfMeasure initialUnitOfMeasure = number.TargetUnitOfMeasure;
			// The argument is modified during the call. Its target unit is set to this source unit
			// and restored after the subtraction.
			number.TargetUnitOfMeasure = SourceUnitOfMeasure;
			SetSource(SourceUnitOfMeasure, SourceValue - number.TargetValue);
			number.TargetUnitOfMeasure = initialUnitOfMeasure;
		}

		/// <summary>
		/// This method subtract value.  <c>value</c> must have identical UnitOfMeasure and
		/// background. This operation is done in place.
		/// </summary>
		/// <param name="number">The value that is to be subtracted</param>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		public void SubtractInPlace(double number)
		{
			if (this.IsNull)
				throw new ArgumentException("VariableNumber.Add - this intance of INumber can be null.");

			// As with AddInPlace(double), the operand is read in target units and converted to
			// source units before subtracting.
			this.SetSource(this.SourceUnitOfMeasure, this.SourceValue - this.TargetUnitOfMeasure.ConvertTo(this.SourceUnitOfMeasure, number));
		}

		#endregion

		#region INumber implementation

		public UnitOfMeasure TargetUnitOfMeasure
		{
			get
			{
				if (_targetNotSet)
					SetTarget();

				return _baseNumber.TargetUnitOfMeasure;
			}
			set
			{
				if (_targetNotSet)
					SetTarget();

				// Setting a target unit leaves the target preference as it is. Digits and range
				// still come from the earlier preference.
				SetTargetUOM(value);
			}
		}

		/// <summary>
		/// Gets the Source Unit Of Measure that was set upon construction.
		/// </summary>
		public UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return _baseNumber.SourceUnitOfMeasure;
			}
		}

		/// <summary>
		/// Gets the source value that was set upon construction.
		/// </summary>
		public double SourceValue
		{
			get
			{
				return _baseNumber.SourceValue;
			}
		}

		/// <summary>
		/// This property returns the number in the units with which it has been setup.
		/// </summary>
		/// <value>Number in the target units of measure and background</value>
		public double TargetValue
		{
			get
			{
				if (_targetNotSet)
					SetTarget();
            
				return _baseNumber.TargetValue;
			}
		}

		/// <summary>
		/// This method resets the source of a number.
		/// </summary>
		/// <param name="sourceUnitOfMeasure">The unitOfMeasure in which the sourceValue is passed</param>
		/// <param name="sourceValue">The sourceValue without units</param>
		/// <exception cref="ArgumentNullException">ArgumentNullException</exception>
		/// <exception cref="ArgumentException">ArgumentException</exception>
		/// <exception cref="InvalidUnitTypeGroupException">InvalidUnitTypeGroupException</exception>
		public void SetSource(UnitOfMeasure sourceUnitOfMeasure, double sourceValue)
		{
			if (sourceUnitOfMeasure == null)
				throw new ArgumentNullException("sourceUnitOfMeasure");

			// The target is resolved before the source changes, so the preference stays based on
			// the unit the number had before.
			if (_targetNotSet)
				SetTarget();

			// The source unit is rebuilt for the domain-specific case, in the same way as at
			// construction.
			_baseNumber.SetSource(GetUnitOfMeasure(sourceUnitOfMeasure), sourceValue);
		}

		/// <summary>
		/// Sets the target unit of measure and target unit Of measure System given a target UnitOfMeasurePreference.
		/// </summary>
		/// <param name="unitOfMeasureSystem">The UnitOfMeasureSystem that has a UnitOfMeasure that is to be used for its target.</param>
		/// <param name="targetUnitOfMeasure">The UnitOfMeasure that is to be assigned to the target unit of measure.</param>
		/// <exception cref="ArgumentNullException">targetUnitOfMeasure</exception>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem</exception>
		public void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem, UnitOfMeasure targetUnitOfMeasure)
		{
			if (targetUnitOfMeasure == null)
				throw new ArgumentNullException("targetUnitOfMeasure");

			if (unitOfMeasureSystem == null)
				throw new ArgumentNullException("unitOfMeasureSystem");

			if (_targetNotSet)
				SetTarget();

			// The parameterless SetTarget runs first so that a preference is already in place if
			// the new one is found in neither collection.
			UnitOfMeasurePreference targetUnitOfMeasurePreference = new UnitOfMeasurePreference(_variableRepresentation, targetUnitOfMeasure, unitOfMeasureSystem);
			SetTarget(targetUnitOfMeasurePreference);
		}

		/// <summary>
		/// This method is used to determine if the object is null.
		/// </summary>
		/// <value>Returns true if the value in the instance of object has not been set.</value>
		public bool IsNull
		{
			get
			{
				// A number built from a representation alone has no BaseNumber and counts as null.
				if (_baseNumber == null)
					return true;
				else
					return _baseNumber.IsNull;
			}
		}

		/// <summary>
		/// Sets value of object to null.
		/// </summary>
		public void SetNull()
		{
			// SetNull does nothing when there is no BaseNumber, so IsNull still reports true.
			if (_baseNumber != null)
				_baseNumber.SetNull();
		}

		/// <summary>
		/// This method compares two values of the same type to determine if they are equal.
		/// </summary>
		/// <param name="value">The value to compare.</param>
		/// <returns>Boolean corresponding to if the values are equal or not.</returns>
		public bool IsEqual(IValueType value)
		{
			if (value is INumber)
			{
				INumber vnNumber = (INumber)value;
				// This changes the argument's target unit to this number's source unit and does
				// not restore it. Callers see the argument's target changed after comparing.
				vnNumber.TargetUnitOfMeasure = SourceUnitOfMeasure;
				// Two null numbers count as equal, while a null and a non-null number do not.
				return (this.IsNull && value.IsNull) || (!this.IsNull && !value.IsNull && ToleranceEquality(vnNumber.TargetValue, SourceValue));
			}
			else
				return false;
		}

		/// <summary>
		/// This method compares two values of the same type to determine if they are equal.  The round flag will round off to the multi dimension fractional digits.
		/// </summary>
		/// <param name="value">The value to compare.</param>
		/// <returns>Boolean corresponding to if the values are equal or not.</returns>
		public bool IsEqual(IValueType value, bool round)
		{
			// A value that is not an INumber is never equal, whether or not round is set.
			bool isEqual = false;

			if (value is INumber)
			{
				if (round)
				{
					INumber vnNumber = (INumber)value;
					// The argument's target is left at this number's source unit, as in the
					// tolerance overload.
					vnNumber.TargetUnitOfMeasure = SourceUnitOfMeasure;
					isEqual = (this.IsNull && value.IsNull)
						|| (!this.IsNull && !value.IsNull && AreEqualAfterRoundingUp(vnNumber.TargetValue, SourceValue));
				}
				else
				{
					isEqual = IsEqual(value);
				}
			}

			return isEqual;
		}

		/// <summary>
		/// This method converts the number to a string and appends formatting instructions passed to it.
		/// </summary>
		/// <param name="appendUnitsLabel">Boolean flag used to specify whether or not to append the unit designator.</param>
		/// <param name="padSpaces">Specify whether or not it should pad spaces.</param>
		/// <returns>String representing the number.</returns>
		public string ToString(bool appendUnitsLabel, bool padSpaces)
		{
			int fractionalDigits = TargetUnitOfMeasurePreference.FractionalDigits;
			// A negative preference value is clamped to 0, because the formatting overload rejects
			// digit counts that Math.Round does not accept.
			fractionalDigits = fractionalDigits < 0 ? 0 : fractionalDigits;
			return ToString(appendUnitsLabel, padSpaces, fractionalDigits);
		}

		#endregion

		/// <summary>
		/// This returns the variable representation typed as its base class, which the DomainTag
		/// comparisons rely on.
		/// </summary>
		public Representation Representation
		{
			get { return _variableRepresentation; }
		}

		/// <summary>
		/// Converts the source value to a string for an editor, dropping trailing zeros.
		/// </summary>
		/// <param name="appendUnitsLabel">Boolean flag used to specify whether or not to append the unit designator.</param>
		/// <param name="formatString">The numeric format string; an empty string uses F17.</param>
		/// <returns>String representing the source value.</returns>
		public string SetupEditorToString(bool appendUnitsLabel, string formatString)
		{
			if (_targetNotSet)
				SetTarget();

			// A null formatString throws NullReferenceException here. An empty one selects F17,
			// which keeps as much precision as the editor can show.
			if (formatString.Length == 0)
				formatString = "F17";

			// The editor shows the source value in the source unit, not the target value. A label,
			// if requested, is the source unit's label.
			string value = SourceValue.ToString(formatString, CultureInfo.CurrentCulture);
			string decimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
			// Trailing zeros are trimmed only when the culture's decimal separator is present.
			// Integers such as "100" keep their zeros.
			if (value.Contains(decimalSeparator))
			{
				value = value.TrimEnd('0');
				// Once every fractional zero is gone, the dangling separator is removed. For
				// example, "2.50000" becomes "2.5", and "3.000" becomes "3".
				if (value.EndsWith(decimalSeparator))
					value = value.Substring(0, value.Length - decimalSeparator.Length);
			}

			if (appendUnitsLabel)
				return string.Format(
					CultureInfo.CurrentCulture, "{0} {1}",
					value, _variableRepresentation.AlternateLabel.Length == 0 ? SourceUnitLabel : _variableRepresentation.AlternateLabel);

			return value;
		}

		/// <summary>
		/// Subtracts a number from this instance and returns the difference as a new number.
		/// </summary>
		/// <param name="number">The number that is to be subtracted.</param>
		/// <returns>The difference, or null when either number is null.</returns>
		/// <exception cref="ArgumentNullException">number is null.</exception>
		public INumber Subtract(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			if (!this.IsNull && !number.IsNull)
			{
				// The argument's target unit is changed to this source unit and is not restored.
				// The result keeps this number's representation and source unit.
				number.TargetUnitOfMeasure = SourceUnitOfMeasure;
				return new VariableNumber(Representation as VariableRepresentation, SourceUnitOfMeasure, SourceValue - number.TargetValue);
			}

			// When either operand holds no value, null is returned rather than a null-valued
			// number.
			return null;
		}

		/// <summary>
		/// Gets the value in the given unit of measure.
		/// </summary>
		/// <param name="unitOfMeasure">The unit of measure.</param>
		/// <returns>The value in the given unit of measure.</returns>
		public double GetValue(UnitOfMeasure unitOfMeasure)
		{
			// This bypasses the lazy target setup and reads the BaseNumber directly.
			return _baseNumber.GetValue(unitOfMeasure);
		}

		/// <summary>
		/// Adds a number to this instance and returns the sum as a new number.
		/// </summary>
		/// <param name="number">The number that is to be added.</param>
		/// <returns>The sum.</returns>
		/// <exception cref="ArgumentNullException">number is null.</exception>
		public INumber Add(INumber number)
		{
			if (number == null)
				throw new ArgumentNullException("number");

			// Add has no null-value check. Its argument's target unit is also left switched to
			// this number's source unit.
			number.TargetUnitOfMeasure = SourceUnitOfMeasure;
			return new VariableNumber(Representation as VariableRepresentation, SourceUnitOfMeasure, SourceValue + number.TargetValue);
		}

		/// <summary>
		/// Sets the target preference and target unit of measure for the given unit of measure system.
		/// </summary>
		/// <param name="unitOfMeasureSystem">The unit of measure system the number is to be output in.</param>
		/// <exception cref="ArgumentNullException">unitOfMeasureSystem is null.</exception>
		public void SetTarget(UnitOfMeasureSystem unitOfMeasureSystem)
		{
			if (unitOfMeasureSystem == null)
				throw new ArgumentNullException("unitOfMeasureSystem");

			// If the current target unit already belongs to the requested system, nothing changes
			// and the current preference is kept.
			if (TargetUnitOfMeasure.UnitOfMeasureSystems.Contains(unitOfMeasureSystem))
				return;

			// When the system has no default, the first default of any system is used instead, so
			// the target may end up outside the requested system.
			if (!FindTargetPreference(unitOfMeasureSystem))
				FindTargetPreferenceFromDefaultPath3();

			// The flag is cleared before the property read on the next line. Otherwise that read
			// would trigger the parameterless SetTarget and override the choice just made.
			_targetNotSet = false;
			SetTargetUOM(TargetUnitOfMeasurePreference.UnitOfMeasure);
		}

		/// <summary>
		/// Parses a string made of a representation ID followed by a number.
		/// </summary>
		/// <param name="parseString">The string to parse.</param>
		/// <returns>The parsed variable number.</returns>
		/// <exception cref="ArgumentException">parseString is null, empty or invalid.</exception>
		public static VariableNumber Parse(string parseString)
		{
			if (string.IsNullOrEmpty(parseString))
				throw new ArgumentException(Strings.RequiredArgumentData, "parseString");

			string domainID = string.Empty;
			BaseNumber baseNumber = null;
			parseString = parseString.Trim();
			// The first numeric character splits the string. Everything before it, trimmed, is the
			// representation ID, and the rest is parsed as the number.
			for (int index = 0; index < parseString.Length; index++)
			{
				if (char.IsNumber(parseString, index))
				{
					domainID = parseString.Substring(0, index).Trim();
					baseNumber = BaseNumber.Parse(parseString.Substring(index));
					break;
				}
			}

			// If no character is numeric, the ID stays empty, and the lookup runs with an empty
			// key.
			VariableRepresentation variableRepresentation = RepresentationManager.Instance.Representations[domainID] as VariableRepresentation;
			if (variableRepresentation == null)
				throw new ArgumentException(string.Format(Strings.InvalidArgument, domainID));

			// The representation is checked before the number, so an unknown ID is reported even
			// when the number part is missing.
			if (baseNumber == null)
				throw new ArgumentException(Strings.InvalidArgument, parseString);

			return new VariableNumber(variableRepresentation, baseNumber);
		}

		/// <summary>
		/// Sets the target preference and target unit of measure.
		/// </summary>
		/// <param name="targetUnitOfMeasurePreference">The target UOMPreference.</param>
		public void SetTarget(UnitOfMeasurePreference targetUnitOfMeasurePreference)
		{
			if (targetUnitOfMeasurePreference == null)
				throw new ArgumentNullException("targetUnitOfMeasurePreference");

			// A preference found in neither collection leaves the current preference and unit
			// unchanged, yet the target is still marked as set.
			if (_variableRepresentation.UnitOfMeasureDefaults.Contains(targetUnitOfMeasurePreference))
			{
				// A matching default is looked up by its system, so the stored default for that
				// system becomes the target preference. The unit actually applied is the one that
				// was passed in.
				TargetUOMPreference =
					_variableRepresentation.UnitOfMeasureDefaults[targetUnitOfMeasurePreference.UnitOfMeasureSystem];
				SetTargetUOM(targetUnitOfMeasurePreference.UnitOfMeasure);
			}
			else if (_variableRepresentation.UnitOfMeasurePreferences.Contains(targetUnitOfMeasurePreference))
			{
				TargetUOMPreference =
					_variableRepresentation.UnitOfMeasurePreferences[targetUnitOfMeasurePreference];
				SetTargetUOM(targetUnitOfMeasurePreference.UnitOfMeasure);
			}

			_targetNotSet = false;
		}

		public bool ValidatePresentationRange()
		{
			return ValidatePresentationRange(false);
		}

		public bool ValidatePresentationRange(bool round)
		{
			if (_targetNotSet)
				SetTarget();

			// A preference with no min and max set accepts any value, including a null number.
			if (!TargetUnitOfMeasurePreference.IsMinMaxSet)
				return true;

			double minValue, maxValue;
			// The preference's own range is tried first. Only when it yields none is the
			// representation's range converted into the target unit. When neither yields a range,
			// the check falls back to counting whole-number digits.
			if (!TargetUnitOfMeasurePreference.GetMinMaxRange(out minValue, out maxValue, round))
			{
				// The representation's min and max already perform the rounding insuring output matches input.
				// So we don't need to round the min and max after conversion as well.
				UnitOfMeasure unitOfMeasure;
				short minMaxDecimalDigits, fractionalDigits;
				if (_variableRepresentation.GetMinMaxRange(out minValue, out maxValue))
				{
					_variableRepresentation.GetUnitOfMeasureSpec(out unitOfMeasure, out fractionalDigits, out minMaxDecimalDigits);
					minValue = unitOfMeasure.ConvertTo(TargetUnitOfMeasurePreference.UnitOfMeasure, minValue);
					maxValue = unitOfMeasure.ConvertTo(TargetUnitOfMeasurePreference.UnitOfMeasure, maxValue);
					if (round)
					{
						// Rounding happens after conversion to the target unit, so the bounds are
						// compared at the precision that was specified for the representation's
						// unit.
						minValue = Math.Round(minValue, minMaxDecimalDigits);
						maxValue = Math.Round(maxValue, minMaxDecimalDigits);
					}
				}
				else
				{
					short decimalDigits = TargetUnitOfMeasurePreference.DecimalDigits;
					// The check counts digits in the integer part of the absolute target value.
					// For example, 1234.7 floors to 1234, which is four characters, so it passes
					// only when DecimalDigits is at least 4.
					return (Math.Floor(Math.Abs(TargetValue)).ToString().Length <= decimalDigits);
				}
			}

			// The value passes when it lies strictly inside the range or within the 1e-8 tolerance
			// of either bound. A value a conversion left at 9.999999999 against a maximum of 10
			// still passes.
			return ((TargetValue > minValue || ToleranceEquality(TargetValue, minValue)) &&
			        (TargetValue < maxValue || ToleranceEquality(TargetValue, maxValue)));
		}

		/// <summary>
		/// This method converts the number to a string and appends formatting instructions passed to it.
		/// </summary>
		/// <param name="appendUnitsLabel">Boolean flag used to specify whether or not to append the unit designator.</param>
		/// <param name="padSpaces">Specify whether or not it should pad spaces.</param>
		/// <param name="fractionalDigits">Specify the number of fractionalDigits to round a result.  Overrides the TargetPreferences.FractionalDigits.</param>
		/// <returns>String representing the number.</returns>
		public string ToString(bool appendUnitsLabel, bool padSpaces, int fractionalDigits)
		{
			if (_targetNotSet)
				SetTarget();

			// When no preference could be found, the text comes from BaseNumber without prefix,
			// postfix or label.
			if (TargetUnitOfMeasurePreference == null)
				return _baseNumber.ToString();

			// rounding has to be checked with a large number of digits because some numbers in meters are as small as 10^-9
			string value = TargetValue.ToString("F17");
			// The width of the whole-number part is taken from the unrounded value under the
			// current culture. For -3.2 the floor is -4, giving the two characters "-4".
			string valueWholeString = Math.Floor(TargetValue).ToString();
			try
			{
				// The value is rounded explicitly before formatting. Math.Round throws for digits
				// outside 0 to 15, and that exception is rethrown here under the FractionalDigits
				// name.
				value = Math.Round(TargetValue, fractionalDigits).ToString(String.Format("F{0}", fractionalDigits));
			}
			catch(ArgumentOutOfRangeException)
			{
				throw new ArgumentOutOfRangeException("FractionalDigits", fractionalDigits, Strings.FractionalDigitsOutOfRange);
			}
			// The culture's format is cloned so that setting NumberDecimalDigits does not alter
			// the shared current culture.
			NumberFormatInfo nfi = CultureInfo.CurrentCulture.NumberFormat.Clone() as NumberFormatInfo;
			if(nfi != null)
			{
				nfi.NumberDecimalDigits = fractionalDigits;
				if(_variableRepresentation.ThousandSeparator)
				{
					string separator = nfi.NumberGroupSeparator;
					// Grouped N formatting replaces the rounded text only when the culture has a
					// non-empty group separator. N rounds to NumberDecimalDigits itself.
					if(separator.Length > 0)
						value = TargetValue.ToString("N", nfi);
				}
			}


			// Left padding adds one space per missing integer digit. With DecimalDigits 5 and
			// whole part "12", three spaces are inserted.
			if (TargetUnitOfMeasurePreference.DecimalDigits > valueWholeString.Length)
				if (padSpaces)
				{
					int i = TargetUnitOfMeasurePreference.DecimalDigits - valueWholeString.Length;
					StringBuilder sb = new StringBuilder(value, value.Length+i);
					value = sb.Insert(0, " ", i).ToString();
				}

			if (appendUnitsLabel)
				return (string.Format(
					CultureInfo.CurrentCulture, "{0}{1}{2} {3}",
					_variableRepresentation.Prefix, value, _variableRepresentation.Postfix, _variableRepresentation.AlternateLabel.Length==0? TargetUnitLabel : _variableRepresentation.AlternateLabel));
			else
				return (string.Format(
					CultureInfo.CurrentCulture, "{0}{1}{2}",
					_variableRepresentation.Prefix, value, _variableRepresentation.Postfix));
		}

		/// <summary>
		/// This method returns the value of an object as a string type.
		/// </summary>
		/// <returns>Numebr in string format.</returns>
		public override string ToString()
		{
			return ToString(true, false);
		}

		public int Compare(VariableNumber number)
		{
			// The argument's target unit is left switched to this number's source unit. A null
			// argument throws NullReferenceException.
			number.TargetUnitOfMeasure = SourceUnitOfMeasure;
			if (number.TargetValue == SourceValue) return 0;
			if (number.TargetValue < SourceValue) return -1;
			return 1;
		}

		private UnitOfMeasurePreference TargetUOMPreference
		{
			set
			{
				_targetUnitOfMeasurePreference = value;
			}
			get
			{
				return _targetUnitOfMeasurePreference;
			}
		}

		#region IVariableNumber implementation

		private VariableRepresentation _variableRepresentation;
		private UnitOfMeasurePreference _targetUnitOfMeasurePreference;
		private BaseNumber _baseNumber;

		#endregion

		#region IComparable Members

		public int CompareTo(object number)
		{
			if (_targetNotSet)
				SetTarget();

			int returnValue = 0;
			// Only exact VariableNumber instances with the same domain tag are comparable.
			// Subclasses and other types throw ArgumentException, and a null argument throws
			// NullReferenceException.
			if (number.GetType() == typeof(VariableNumber) && Representation.DomainTag == ((VariableNumber) number).Representation.DomainTag)
			{
				// The argument's target unit is saved so that it can be restored after the
				// comparison.
				UnitOfMeasure savedUOM = ((VariableNumber) number).TargetUnitOfMeasure;
				((VariableNumber) number).TargetUnitOfMeasure = TargetUnitOfMeasure;
				double value = TargetValue;
				double temp = ((VariableNumber) number).TargetValue;
				// Values are compared in this number's target unit with exact comparison, not the
				// 1e-8 tolerance that IsEqual uses.
				if (value > temp)
					returnValue = 1;
				else if (value < temp)
					returnValue = -1;

				((VariableNumber) number).TargetUnitOfMeasure = savedUOM;
			}
			else
			{
				throw new ArgumentException(Strings.ArgumentNotComparable, "number");
			}
			return returnValue;
		}

		#endregion

		#region ICloneable Members

		public object Clone()
		{
			// The BaseNumber is cloned but the preference object is shared. Changing
			// FractionalDigits on the clone also changes it on the original. _targetNotSet stays
			// true in the clone.
			return new VariableNumber(_variableRepresentation)
			{
				_baseNumber = (BaseNumber) _baseNumber.Clone()
				,TargetUOMPreference = TargetUOMPreference
			};
		}

		#endregion

		public override bool Equals(object obj)
		{
			if (!(obj is VariableNumber))
				return false;

			// Equality defers to CompareTo, so it uses exact comparison in the target unit and
			// requires matching domain tags.
			return CompareTo(obj) == 0;
		}

		public override int GetHashCode()
		{
			if (_targetNotSet)
				SetTarget();

			// The hash uses the domain tag only, so numbers that Equals treats as equal share a
			// hash whatever their target unit.
			return Representation.DomainTag.GetHashCode();
		}
	}
}

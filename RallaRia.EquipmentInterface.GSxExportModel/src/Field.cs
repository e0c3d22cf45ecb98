using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;

namespace RallaRia.EquipmentInterface.GSxExportModel
{
	/// <summary>
	/// A field.
	/// </summary>
	public class Field : BaseInfo
	{
		#region Private Member Variables
		/// <summary>
		/// The owning farm is never null after construction because every path that sets it rejects
		/// null.
		/// </summary>
		private Farm _farm;
		private VariableNumber _fieldArea;
		private FieldLocator _fieldLocator;
		private PrescriptionCollection _prescriptionCollection = new PrescriptionCollection();
		private VarietyLocatorCollection _varietyLocatorCollection = new VarietyLocatorCollection();
		private FieldPlanCollection _fieldPlanCollection = new FieldPlanCollection();
		#endregion
        
		#region Public Constructors And Destructor
		/// <summary>
		/// Constructor taking the owning <see cref="Farm"/>. 
		/// </summary>
		public Field(Farm farm) 
		{
			// Only the reference is kept; the field is not added to the farm's FieldCollection
			// here.
			if (farm == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Farm));
			}

			_farm = farm;
		}

		/// <summary>
		/// Constructor allowing the setting of all public member variables.  
		/// </summary>
		/// <param name="farm">The <see cref="Farm"/> who owns this <see cref="Field"/>.</param>
		/// <param name="tag">An integer who value is always unique to this <see cref="Farm"/>.</param>
		/// <param name="displayName">A short field name.</param>
		/// <param name="longName">A long field name.</param>
		public Field(Farm farm, int tag, string displayName, string longName) : base(tag, displayName, longName)
		{
			if (farm == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException(Strings.Farm));
			}

			_farm = farm;
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets and sets the <see cref="Farm"/> who owns this <see cref="Field"/>.
		/// </summary>
		public Farm Farm
		{
			get { return _farm; }
			set 
			{
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.Farm));
				}

				_farm = value;
			}
		}

		/// <summary>
		/// Gets the collection of <see cref="Prescription"/> objects within this <see cref="Field"/>.
		/// </summary>
		public PrescriptionCollection PrescriptionCollection {get {return _prescriptionCollection;} }

		/// <summary>
		/// Gets the collection of <see cref="VarietyLocator"/> objects within this <see cref="Field"/>.
		/// </summary>
		public VarietyLocatorCollection VarietyLocatorCollection {get {return _varietyLocatorCollection;} }

		/// <summary>
		/// Gets the collection of <see cref="FieldPlan"/> objects within this <see cref="Field"/>.
		/// </summary>
		public FieldPlanCollection FieldPlanCollection {get {return _fieldPlanCollection;} }

		/// <summary>
		/// Gets and sets the <see cref="FieldLocator"/> for this <see cref="Field"/>.
		/// </summary>
		public FieldLocator FieldLocator
		{
			get { return _fieldLocator; }
			set 
			{
				// A null locator is rejected, but the locator's own Field is not checked against
				// this field.
				if (value == null)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.FieldLocator));
				}

				_fieldLocator = value;
			}
		}

		/// <summary>
		/// Gets the total area of this <see cref="Field"/>.
		/// </summary>
		/// <exception cref="System.ArgumentNullException">Thrown if the setter parameter is null or its <see cref="Representation"/> domain is not "vrReportedFieldArea".</exception>
		public VariableNumber FieldArea
		{
			// The area stays null until set, since neither constructor assigns it.
			get { return _fieldArea; }
			set 
			{
				// The domain check ignores case, so "VRREPORTEDFIELDAREA" is accepted; a wrong
				// domain raises ArgumentNullException here, not ArgumentException.
				if (value == null || String.Compare(value.Representation.DomainID, "vrReportedFieldArea", true, System.Globalization.CultureInfo.InvariantCulture) != 0)
				{
					ExceptionManager.Throw(new System.ArgumentNullException(Strings.FieldArea));
				}

				_fieldArea = value;
			}
		}
		#endregion
	}
}

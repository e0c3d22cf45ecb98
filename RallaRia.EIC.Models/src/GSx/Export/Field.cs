/*
 * Field sits under a Farm, which both constructors and the Farm setter require, and owns its
 * prescription, variety-locator and field-plan collections. FieldLocator and FieldArea start unset
 * and, once assigned, can't be set back to null. FieldArea must also carry the reported-field-area
 * representation.
 */
namespace RallaRia.EIC.Models.GSx.Export
{
	using System;
	using System.Globalization;

	using JDC = RallaRia.Utilities.StringValidation;

	public class Field : BaseInfo
	{
		#region Constructors

		/// <param name="farm"></param>
		public Field(Farm farm)
		{
			if( farm == null )
			{
				throw new ArgumentNullException( Models.Farm );
			}
			_farm = farm;
		}

		/// <param name="farm"></param>
		/// <param name="tag"></param>
		/// <param name="displayName"></param>
		/// <param name="longName"></param>
		public Field(  Farm farm,  int tag,  string displayName,  string longName  ) : base( tag, displayName, longName )
		{
			if( farm == null )
			{
				throw new ArgumentNullException( Models.Farm );
			}
			_farm = farm;
		}
		#endregion



		#region Properties
		
		public Farm Farm
		{
			get { return _farm; }
			set
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.Farm );
				}
				_farm = value;
			}
		}
		
		/// <summary>
		/// The three collections are created per field and exposed without setters, so their
		/// contents are changed in place.
		/// </summary>
		public PrescriptionCollection PrescriptionCollection
		{
			get { return _prescriptionCollection; }
		}
		
		public VarietyLocatorCollection VarietyLocatorCollection
		{
			get { return _varietyLocatorCollection; }
		}
		
		public FieldPlanCollection FieldPlanCollection
		{
			get { return _fieldPlanCollection; }
		}
	
		public FieldLocator FieldLocator
		{
			get { return _fieldLocator; }
			set 
			{
				if( value == null )
				{
					throw new ArgumentNullException( Models.FieldLocator );
				}
				_fieldLocator = value;
			}
		}

		public RallaRia.RepresentationSystem.VariableNumber FieldArea
		{
			get { return _fieldArea; }
			set 
			{
				// The domain ID comparison ignores case and uses the invariant culture, so
				// vrReportedFieldArea and VRREPORTEDFIELDAREA both pass. A null value or any other
				// domain throws, and the previous area is kept.
				if( value == null || string.Compare( value.Representation.DomainID, "vrReportedFieldArea", true, CultureInfo.InvariantCulture ) != 0 )
				{
					throw new ArgumentNullException( Models.FieldArea );
				}
				_fieldArea = value;
			}
		}
		
		#endregion



		#region Fields

		private Farm _farm;

		private RepresentationSystem.VariableNumber _fieldArea;

		private FieldLocator _fieldLocator;
		  
		private PrescriptionCollection _prescriptionCollection = new PrescriptionCollection();

		private VarietyLocatorCollection _varietyLocatorCollection = new VarietyLocatorCollection();

		private FieldPlanCollection _fieldPlanCollection = new FieldPlanCollection();

		#endregion
	}
}

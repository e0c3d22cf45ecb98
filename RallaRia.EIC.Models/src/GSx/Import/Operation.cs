using System;
using System.Collections.Generic;
using System.Globalization;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.SpatialTools.Dynamics;
using RallaRia.GISGeneral.Interfaces;

namespace RallaRia.EIC.Models.GSx.Import
{
	/// <summary>
	/// An Operation is a hierarchical entity representing an attachment to the TaskRegion
	/// </summary>
	public class Operation : HeirarchicalEntity
	{
		#region Public Instance Properties

		/// <summary>
		/// The type of work that was done.
		/// </summary>
		public OperType OperType {
			get {return this._operType;}
		}


		/// <summary>
		/// The ID of the operation.  Used to tie other elements to this 
		/// operation.
		/// </summary>
		public int OperId {
			get {return this._operID;}
		}

		/// <summary>
		/// The file name, if any, of the prescription that was used for this operation
		/// </summary>
		public string RxFileName
		{
			get { return _rxFileName; }
			set { _rxFileName = value; }
		}

		/// <summary>
		/// Amount of product used
		/// </summary>
		public VariableNumber QuantityLoaded
		{
			get { return _quantityLoaded; }
			set { _quantityLoaded = value; }
		}

		/// <summary>
		/// ID of the carrier that was used in the operation. Specifies the 
		/// truck that 
		/// may be pulling a planter or sprayer. NOT USED 
		/// </summary>
		public int Carrier
		{
			get { return _carrier; }
			set
			{
				_carrier = value;
				_carrierSpecified = true;
			}
		}

		/// <summary>
		/// True if the Carrier property has been assigned a value.
		/// </summary>
		public bool CarrierSpecified
		{
			get { return _carrierSpecified; }
		}

		/// <summary>
		/// product used for the taskdata
		/// </summary>
		public Product Product
		{
			get { return this._product; }
			set { this._product = value; }
		}

		/// <summary>
		/// target depth (or height) recorded for the operation
		/// </summary>
		public VariableNumber Depth
		{
			get 
			{ 
				if(IsDepthNull())
					return null;

				return _svDepth.Value; 
			}
			set
			{
				// treat null values as a invalid set
				if (value == null || value.IsNull)
				{
					SetDepthNull();
				}
				else
					_svDepth.Value = value;
			}
		}

		public string DepthColumnName
		{
			get { return _depthColumnName; }
			set { _depthColumnName = value; }
		}

		/// <summary>
		/// returns the SpatialValue for the depth (or height) target
		/// </summary>
		public ISpatialValueRepresentationNumber SpatialValueDepth
		{
			get { return _svDepth; }
		}


		/// <summary>
		/// The overriding recording status of the portion of the task
		/// where the operation was completed active (or idle).
		/// This is only used as a filter to trigger export/import
		/// of spatial data. Certain formats/export plug-ins
		/// may decide not to export data according to a custom set
		/// of rules.
		/// </summary>
		public DefinedTypeValue Status
		{
			get 
			{ 
				if(IsStatusNull())
					return null;

				return _svOperationStatus.Value; 
			}
			set
			{
				// treat null values as a invalid set
				if (value == null)
				{
					SetStatusNull();
				}
				else {
					if (string.Compare(value.Representation.DomainID, "dtRecordingStatus", true, CultureInfo.InvariantCulture) != 0)
					{
						throw new ArgumentException(Models.UnexpectedStatusRepresentation);
					}

					// A clone of the value is stored, so later changes to the caller's object do
					// not reach the spatial value.
					_svOperationStatus.Value = (DefinedTypeValue)value.Clone();
				}
			}
		}

		/// <summary>
		/// returns the SpatialValue that tells if this operation is active
		/// </summary>
		public ISpatialValueDefinedType SpatialValueStatus 
		{ 
			get { return _svOperationStatus; }
		}

		/// <summary>
		/// Master operation ID so we can allow a single operation to have
		/// multiple passes over a same field with 1 distinct composite shape.
		/// Handy for liquid nutrient and crop protection products which often
		/// require 2 lane spacings for small grains, which often don't apply with 
		/// cut row attachments
		/// </summary>
		public int MasterOperID 
		{ 
			get { return this._masterOperID; }
			set { this._masterOperID = value; }
		}

		/// <summary>
		/// list of implements used in the operation
		/// </summary>
		public List<Implement> Implements
		{
			get { return _implements; }
		}

		/// <summary>
		/// list of section rates used in the operation
		/// </summary>
		public List<SectionRate> SectionRate
		{
			// Each read builds a new list, so adding to it does not register a rate. Use
			// AddSectionRate. Dictionary order is not guaranteed.
			get { return new List<SectionRate>(_sectionRateHashTable.Values); }
		}

		/// <summary>
		/// returns the pests applied.
		/// </summary>
		public List<Pests> Pests
		{
			get { return _pestsList; }
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Constructs an operation hierarchical entity with the given parameters
		/// </summary>
		/// <param name="operID">int representing the unique operation id</param>
		/// <param name="operType">OperType enum specifying the type of operation</param>
		/// <param name="parent">taskRegion that the operation will be apart of</param>
		/// <param name="uomDepth">unit of measure used for the depth</param>
		/// <param name="operationCascade">pre-existing operation that we need to cascade from</param>
		public Operation(int operID, OperType operType, TaskRegion parent, UnitOfMeasure uomDepth, Operation operationCascade)
		{
			if (parent == null)
			{
				throw new ArgumentNullException(Models.TaskRegion);
			}
			if (uomDepth == null)
			{
				throw new ArgumentNullException(Models.DepthUnitOfMeasure);
			}

			_operID = operID;
			_operType = operType;

			// The status value is created before the cascade's OperType is copied, and it does not
			// depend on that type.
			_svOperationStatus = parent.SpatialLayer.AddSpatialICValueDefinedType(RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation, (operationCascade != null) ? operationCascade._svOperationStatus : null);

			if (operationCascade != null)
			{
				// With a cascade, its OperType overrides the operType argument, so the depth
				// representation below follows the cascade.
				_operType = operationCascade.OperType;
				_statusTransitionFilter = operationCascade._statusTransitionFilter;
			}

			VariableRepresentation vrRepresentation;

			// Operation types other than Seeding and Tillage, such as Harvest, fall back to the
			// application height target.
			if (this._operType == OperType.Application)
			{
				vrRepresentation = RepresentationManager.Instance.Representations["vrAppHeightTarget"] as VariableRepresentation;
			}
			else if (this._operType == OperType.Seeding)
			{
				vrRepresentation = RepresentationManager.Instance.Representations["vrSeedDepthTarget"] as VariableRepresentation;
			}
			else if (this._operType == OperType.Tillage)
			{
				vrRepresentation = RepresentationManager.Instance.Representations["vrTillageDepthTarget"] as VariableRepresentation;
			}
			else
			{
				vrRepresentation = RepresentationManager.Instance.Representations["vrAppHeightTarget"] as VariableRepresentation;
			}

			// The same unit is given as source and target, so depth is never converted.
			_svDepth = parent.SpatialLayer.AddSpatialICValueRepresentationNumber(vrRepresentation, uomDepth, uomDepth, (operationCascade != null) ? operationCascade._svDepth : null);

			// before return set the parent of the task
			parent.AddOperation(this);
		}
		#endregion

		#region Methods
		/// <summary>
		/// Sets the spatial value of depth to be invalid
		/// </summary>
		public void SetDepthNull()
		{
			_svDepth.SetInvalid();
		}

		/// <summary>
		/// returns true if the depth's source spatial value is null(has no value)
		/// </summary>
		public bool IsDepthNull()
		{
			return !_svDepth.IsValid();
		}

		/// <summary>
		/// returns true if the status's source spatial value is null(has no value)
		/// </summary>
		public bool IsStatusNull()
		{
			return !_svOperationStatus.IsValid();
		}

		/// <summary>
		/// Sets the spatial value of status to be invalid
		/// </summary>
		public void SetStatusNull()
		{
			_svOperationStatus.SetInvalid();
		}


		/// <summary>
		/// create the status transition filter and the harvest data filter
		/// </summary>
		public void CreateOperTypeFilters(RallaRia.EIC.Models.GSx.Common.Parameters parameters)
		{
			if ( (_operType == OperType.Harvest) || (_operType == OperType.Moisture))
			{
				// just use the same statusTransition filter
				if (_statusTransitionFilter == null)
					((TaskRegion)Parent).SpatialLayer.CreateStatusTransitionFilter(this, parameters);

				// there were some test cases that were turning on the harvesting indicator on
				// without turning it off, explicitly turn it off, overriding all other states
				// Do this after YieldFilter as well
				if (_operType == OperType.Harvest)
					((TaskRegion)Parent).SpatialLayer.CreateHarvestDataFilter(this, ((TaskRegion)Parent).Width);
			}
		}

		/// <summary>
		/// Removes all operation properties, sectionRates, lists, etc...
		/// </summary>
		public void Clear()
		{
			// Clear leaves the product, status, depth and other scalar properties unchanged.
			Implements.Clear();
			this.Pests.Clear();
			ClearSectionRates();
		}

		/// <summary>
		/// Add an implement to the operation
		/// </summary>
		/// <param name="implement">the implement to add</param>
		public void AddImplement(Implement implement)
		{
			if (implement == null)
			{
				throw new ArgumentNullException(Models.Implement);
			}
			else if (!_implements.Contains(implement))
			{
				_implements.Add(implement);
			}
		}

		/// <summary>
		/// Add a sectionRate to the operation
		/// </summary>
		public void AddSectionRate(SectionRate sectionRate)
		{
			if (sectionRate == null)
				throw new ArgumentNullException(Models.SectionRate);

			// Re-adding the same instance is allowed, but a different instance with the same
			// RateId throws.
			if (_sectionRateHashTable.ContainsKey(sectionRate.RateId) && _sectionRateHashTable[sectionRate.RateId] != sectionRate)
				throw new ApplicationException(String.Format(System.Globalization.CultureInfo.CurrentCulture, Models.SectionRateAlreadyExists, sectionRate.Representation, this.OperId, this.OperType));

			_sectionRateHashTable[sectionRate.RateId] = sectionRate;

			sectionRate.SetParent(this); 
		}

		/// <summary>
		/// Remove all the sectionRates from the operation
		/// </summary>
		public void ClearSectionRates()
		{
			_sectionRateHashTable.Clear();
		}

		/// <summary>
		/// Returns the section rate corresponding to the given rateID
		/// </summary>
		/// <param name="rateId">int representing the rate being requested</param>
		/// <returns>sectionRate corresponding to the rateID</returns>
		public SectionRate GetSectionRate(int rateId)
		{
			if (_sectionRateHashTable.ContainsKey(rateId))
			{
				return _sectionRateHashTable[rateId];
			}
			return null;
		}

		/// <summary>
		/// Add a pest to the pestslist
		/// </summary>
		/// <param name="pest">pest to add to the pestList</param>
		public void AddPests(Pests pest)
		{
			if (pest == null)
			{
				throw new ArgumentNullException(Models.Pest);
			}
			// Duplicate pests are not filtered out, unlike implements.
			_pestsList.Add(pest);
		}


		#endregion

		/// <summary>
		/// Clone the operation into another Object Model, the same as this model but with new underlying
		/// spatial values
		/// in a different TaskRegion
		/// </summary>
		/// <param name="targetTaskRegion">TaskRegion to put the cloned Operation into</param>
		/// <returns>the cloned Operation</returns>
		public Operation Clone(TaskRegion targetTaskRegion)
		{
			// Depth keeps its source unit. Passing this as the cascade also carries over OperType
			// and the status filter.
			Operation op = new Operation(
				this.OperId, 
				this.OperType, 
				targetTaskRegion, 
				((ISpatialValueUomNumber)SpatialValueDepth).SourceUnitOfMeasure,
				this);

			if (this.CarrierSpecified)
				op.Carrier = this.Carrier;
			op.MasterOperID = this.MasterOperID;
			op.QuantityLoaded = this.QuantityLoaded;

			foreach(Pests p in this.Pests)
			{
				op.AddPests(p.Clone());
			}
			
			if (this.Product != null)
				op.Product = this.Product.Clone();

			op.RxFileName = this.RxFileName;

			foreach (Implement impl in Implements) 
			{
				// Implements are shared by reference between the original and the clone.
				op.AddImplement(impl); //same for all
			}

			foreach (KeyValuePair<int, SectionRate> kvp in _sectionRateHashTable)
			{
				// SectionRate.Clone registers each copy with op itself, so the result can be
				// ignored here.
				kvp.Value.Clone(op, targetTaskRegion);
			}

			return op;
		}

		#region Private Fields

		private int _operID;
		private OperType _operType;

		/// <summary>
		/// product that was used in the operation
		/// </summary>
		private Product _product;

		/// <summary>
		/// File name for the variable rate application that was used. This is a 
		/// placeholder element and does not need to be populated at this time.
		/// NOT USED
		/// </summary>
		private string _rxFileName;

		/// <summary>
		/// ID of the carrier that was used in the operation. Specifies the 
		/// truck that may be pulling a planter or sprayer. NOT USED 
		/// </summary>
		private int _carrier;
		private bool _carrierSpecified;

		/// <summary>
		/// ID of the master operation. Use this element to specify if there
		/// are multiple passes over a field for the same prescription product 
		/// (i.e., a 3-way pass). 
		/// NOT USED
		/// </summary>
		private int _masterOperID;

		/// <summary>
		/// effective amount of total product used over the logging period
		/// e.g., 12 truck loads x 4,000 pounds = 48,000 pounds
		/// NOT USED
		/// </summary>
		private VariableNumber _quantityLoaded;

		#endregion

		#region Private Varibles
		private ISpatialValueDefinedType _svOperationStatus;
		private ISpatialValueRepresentationNumber _svDepth;
		private StatusTransitionFilter _statusTransitionFilter; // used if operType = Harvest or Moisture
		#endregion

		#region Lists
		private List<Implement> _implements = new List<Implement>();
		private List<Pests> _pestsList = new List<Pests>();
		/// <summary>
		/// dictionary for constant time access to the SectionRate_Rate_Is that
		/// belongs in the particular operation
		/// </summary>
		private Dictionary<int, SectionRate> _sectionRateHashTable = new Dictionary<int, SectionRate>(16);
		#endregion

		#region Fields

		private string _depthColumnName = System.String.Empty;

		#endregion
	}
}

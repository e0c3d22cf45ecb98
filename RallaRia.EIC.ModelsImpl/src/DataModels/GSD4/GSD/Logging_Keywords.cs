namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
	using System;
	using System.Collections;
    using System.Diagnostics;
    using System.Globalization;
    using RallaRia.EIC.Models.GSx.Common;
    using RallaRia.EIC.Models.GSx.Enums;
    using RallaRia.EIC.Models.GSx.FileParser;
    using RallaRia.EIC.Models.GSx.Import;
	using RallaRia.UnitSystem;
	using RallaRia.RepresentationSystem;
    using RallaRia.RepresentationReference;

    /// <summary>This is the new "QuantityAppliedMass" keyword. It replaces the "BagCount" keyword. (5.6.7)</summary>
    [KeywordAttribute("quantity")]
    [KeywordAttribute("Quantity")]
	public class QuantityKeyword : KeywordVariableNumberValue
	{
		/// <summary>
		/// Set by Process and used by Store to find the operation.
		/// </summary>
		private int _operationID; 
		private UnitOfMeasure _uom= UnitSystemManager.Instance.UnitOfMeasures["bag"];
		private VariableRepresentation _representationDomainId=RepresentationInstanceList.vrSeedLoadQuantity;

		public QuantityKeyword()
		{
			KeywordName = "Quantity";
		}

		public override void Process(Parser parser,string parameters)
		{
			string[] parms = parameters.Split(' ');
			ArrayList arrLines = Utility.ArrayTakeOutSpaces(parms);
			// Tokens are operation ID, amount and unit code, in that order.
			_operationID = Convert.ToInt32(arrLines[0], CultureInfo.InvariantCulture.NumberFormat);
			int _unitOfMeasure = Convert.ToInt32(arrLines[2], CultureInfo.InvariantCulture.NumberFormat);
			// An unlisted unit code leaves the unit and representation at the bag defaults.
			switch(_unitOfMeasure)
			{
				//<item>0 - bags</item>
				//<item>1 - mass (grams)</item>
				//<item>2 - volume (milliliters)</item>
				//<item>3 - mass (kg)</item>
				//<item>4 - volume (liters)</item>
				case 0: _uom = UnitSystemManager.Instance.UnitOfMeasures["bag"];
					_representationDomainId = RepresentationInstanceList.vrSeedLoadQuantity;
                    break;
				case 1: _uom = UnitSystemManager.Instance.UnitOfMeasures["g"]; // EM 138663
                    _representationDomainId = RepresentationInstanceList.vrYieldTotalMass;
                    break;
				case 2: _uom = UnitSystemManager.Instance.UnitOfMeasures["ml"];
					_representationDomainId = RepresentationInstanceList.vrYieldTotalVolume;
                    break;
				case 3: _uom = UnitSystemManager.Instance.UnitOfMeasures["kg"];
					_representationDomainId = RepresentationInstanceList.vrYieldTotalMass;
                    break;
				case 4: _uom = UnitSystemManager.Instance.UnitOfMeasures["l"];
					_representationDomainId = RepresentationInstanceList.vrYieldTotalVolume;
                    break;
			}

			// The value is built after the switch because the unit and representation depend on
			// the code.
			Value = new VariableNumber(Representation, SourceUnitOfMeasure, GSDKeyword.ConvertToDouble(arrLines[1]));
			Parameters = parameters.Trim();
		}

		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get{return this._uom;}
		}

		protected override VariableRepresentation Representation
		{
			get{return this._representationDomainId;}							
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			// check special cases
			if(reader == null) throw new ArgumentNullException("reader");

			// Store runs after every keyword has been read, so the operation should have come from
			// its RateID line. A missing one throws.
			Operation oper = reader.ActiveTaskRegion.GetOperation(this._operationID);
			if(oper == null)
			{
				throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingOperation, this._operationID, KeywordName));
			}
			oper.QuantityLoaded = this.Value;
		}
	}

	/// <summary>This keyword stores a list of rates.  (5.6.1)</summary>
    [KeywordAttribute("rateid")]
    [KeywordAttribute("RateID")]
	public class RateIDKeyword : GSDKeyword
	{
		private int _rateID;
		private int _operationID;
        private int _masterOperationID;
        private ProductCategory _productCategory;
        private int _productTypeID;
        private int _productID;
		private int _meterID;
		private int _dataType;
        private bool _oldStlyeRateID = true;
        /// <summary>
        /// Default used for old-style lines and for undefined unit values.
        /// </summary>
        private TargetUnit _targetUnits = TargetUnit.lPerHa; // new RateID value. Should be replaced if we are parsing a new-style RateID
        private int _keyCode;

		public RateIDKeyword()
		{
			KeywordName = "RateID";
		}

		public override void Process(Parser parser, string parameters)
		{
			// base.Process runs first, before the fields are split out of the same parameter
			// string.
			base.Process (parser, parameters);
			string[] parms = parameters.Split(' ');
			ArrayList arrLines = Utility.ArrayTakeOutSpaces(parms);
            // The signature key code selects both the target-unit numbering and the tank-mix
            // handling in Store.
            _keyCode = parser.Signature.KeyCode;
            int x = 0;
            this._rateID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
            this._operationID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
            // More than six tokens marks the newer RateID layout, which puts the master operation
            // ID and product category after the operation ID. The running index x then shifts
            // every later field by two.
            if (arrLines.Count > 6)
            {
                this._masterOperationID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
                this._productCategory = (ProductCategory)Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
                _oldStlyeRateID = false;
            }
            this._productTypeID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
            this._productID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
            this._meterID = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);
            // Target units and data type are optional trailing fields, read only when tokens
            // remain after the meter ID.
            if (arrLines.Count > x)
            {
                int targetUnits = Convert.ToInt32(arrLines[x++], CultureInfo.InvariantCulture.NumberFormat);

                // Key code 772 uses a different target unit numbering
                // See the TargetUnit enum
                if (_keyCode == 772)
                {
                    // This key code numbers target units from a different base, so the value is
                    // shifted into the TargetUnit enum range. For example, a file value of 2
                    // becomes 11 before the enum check.
                    targetUnits += 9;
                }

                // An undefined value is ignored without an error, and _targetUnits keeps its
                // default of lPerHa.
                if (Enum.IsDefined(typeof(TargetUnit), targetUnits))
                {
                    _targetUnits = (TargetUnit)Enum.Parse(typeof(TargetUnit), targetUnits.ToString());
                }
            }
            if (arrLines.Count > x)
			{
                _dataType = Convert.ToInt32(arrLines[x], CultureInfo.InvariantCulture.NumberFormat);
			}
        }

		/// <summary>Apply things after we have finished reading in the other keywords in the file. (5.6.1)</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			Operation oper = reader.ActiveTaskRegion.GetOperation(this._operationID);

            //Hack for handling multiple tankmixes from versions of SMS Classic version 4.1.0.10 and older
            if (oper == null && reader.ActiveTaskRegion.Operation.Count > 0 && this._productCategory == ProductCategory.TANKMIX)
            {
                // Only runs when the operation ID is unknown, the region already has operations
                // and the category is TANKMIX. The first TankMix with ProductId -1 takes the place
                // of the missing operation.
                foreach (Operation tempOper in reader.ActiveTaskRegion.Operation)
                {
                    // Some OLD GSD files use ProductID==-1 for a TankMix. Treat
                    // these as a TankMix. Continue to use ProductID=-1 when computing the
                    // IWeb DataCopyKey, so this data matches data from the GS3
                    if (tempOper.Product is TankMix && tempOper.Product.ProductId == -1)
                    {
                        oper = tempOper;
                        break;
                    }
                }
            }

            // Get a unit of measure from the first part of our Target Units. 
            // In MassPerArea, use the mass of mass/area. 
            // In VolumePerArea, use the volume of volume/area
            UnitOfMeasure targetUom = GSxUtilities.TargetUnitOfMeasureFromTargetUnit(_targetUnits);
            // DomainID comparisons ignore case. If neither flag is set, a new TankMix falls back
            // to volume-per-area units.
            bool isMassPerArea = string.Compare(targetUom.UnitType.DomainID, "utMassPerArea", 
                true, CultureInfo.InvariantCulture) == 0;
            bool isVolumePerArea = string.Compare(targetUom.UnitType.DomainID, "utVolumePerArea", true, 
                CultureInfo.InvariantCulture) == 0;

            #region create operation if necessary
            // An operation not yet defined is created here with a millimetre unit, and its type is
            // looked up from the rate ID and data type.
            if (oper == null)
            {
                UnitOfMeasure uom = UnitSystemManager.Instance.UnitOfMeasures["mm"];
                oper = new Operation(_operationID, reader.GetOperType(_rateID,_dataType), 
                    reader.ActiveTaskRegion, uom, null);
			}
            #endregion
            #region set the product

            // The product is created only by the first RateID for an operation. Later RateIDs for
            // the same operation keep that object and replace only its ID and type.
            if (oper.Product == null)
            {
                oper.Product = (this._productCategory == ProductCategory.TANKMIX)
                                    ? new TankMix(this._productID, 
                                        GSxUtilities.SourceUnitOfMeasureFromRateUnit(isMassPerArea ? RateUnit.MassPerArea : RateUnit.VolumePerArea), 
                                        0.0, 
                                        GSxUtilities.TargetUnitOfMeasureFromTargetUnit(isMassPerArea ? TargetUnit.pMassPerA : TargetUnit.pVolPerA))
                                    : new Product(this._productID);
            }
            else
            {
                oper.Product.ProductId = this._productID;
            }
            oper.Product.ProductType = this._productTypeID;

            #endregion
            #region set the product category

            // Old-style lines carry no category, so it is looked up by rate ID, and MasterOperID
            // is left unchanged.
            if (this._oldStlyeRateID) // oldStyleCropMaterialID
            {
                oper.Product.ProductCategory = reader.GetProductCategory(this._rateID);
            }
            else
            {
                oper.MasterOperID = this._masterOperationID;
                oper.Product.ProductCategory = this._productCategory;

                // Tank-mix component handling only applies to key codes below 778.
                if (this._keyCode < 778)
                {
                    // A master operation ID of zero marks the TankMix itself rather than one of
                    // its components.
                    if (_masterOperationID == 0) // New style TankMix RateID
                    {
                        if (this._productCategory == ProductCategory.TANKMIX && (isMassPerArea||isVolumePerArea))
                        {
                            // Set the solution rate and target units to the first component of our TargetUnits.            
                            ((TankMix)oper.Product).SolutionRate = new VariableNumber(
                                isMassPerArea ? RepresentationInstanceList.vrSolutionRateMass : RepresentationInstanceList.vrSolutionRateLiquid,
                                targetUom, ((TankMix)oper.Product).SolutionRate.SourceValue);
                            ((TankMix)oper.Product).SolutionRate.TargetUnitOfMeasure = targetUom;

                            // Special Case - Geotrak, sets these to 0 to show up all the time
                            TankMixComponent tmc1 = new TankMixComponent(oper.Product.ProductId, targetUom, 0d, targetUom, ProductCategory.DRYFERT, 1, -999);
                            ((TankMix)oper.Product).AddComponent(tmc1);
                        }
                    }
                    else if (this._productCategory == ProductCategory.WATER
                        || this._productCategory == ProductCategory.DRYFERT)
                    {
                        // If this RateID uses the DrySolution category of RateUnitCategory, we may need to switch
                        // target units to work with ISOBUS systems. The MasterOperationsID refers to "our" TankMix'.
                        // 
                        // Get the TankMix RateID to get the correct RateUnits.  They will be different than the
                        // RateUnits for our component.
                        Operation masterOper = reader.ActiveTaskRegion.GetOperation(this._masterOperationID);
                        // The master TankMix must already have been stored by its own RateID. If
                        // it is missing or is not a TankMix, the component is silently skipped, so
                        // the order of RateID lines matters.
                        if (masterOper != null && masterOper.Product is TankMix)
                        {
                            TankMix masterProduct = (TankMix)masterOper.Product;

                            // Get the dry fert target units to use
                            TankMixComponent tmcOld = new TankMixComponent(oper.Product.ProductId, targetUom, 0d, targetUom, ProductCategory.DRYFERT, 1, -999);
                            // This component is built with the same arguments as the one added for
                            // a master TankMix RateID. It is removed before the component carrying
                            // the real category, type and product ID is added.
                            masterProduct.RemoveComponent(tmcOld);

                            TankMixComponent tmcNew = new TankMixComponent(masterProduct.ProductId, targetUom, 0d, targetUom, _productCategory, _productTypeID, _productID);
                            masterProduct.AddComponent(tmcNew);
                        }
                    }
                }
            }
            #endregion

            #region create the section rate

            RateType rType = reader.GetRateTypeForRateID(_rateID);
            
            // Tillage and obstacle operations get no section rate.
            if (oper.OperType != OperType.TILLAGE && oper.OperType != OperType.OBSTACLE)
            {
                bool isForage = false;
                if (oper.OperType == OperType.HARVEST)
                    isForage = reader.IsForageFile(oper);

                // Unit and representation depend on the rate unit, operation type and product
                // category. The category must therefore be set above before this point.
                UnitOfMeasure primaryUom = GSDReader.GetSourceUnitOfMeasure(reader.GetRateUnitForRate(this._rateID), oper.OperType, oper.Product.ProductCategory);
                string representationDomainId = GSDReader.GetRepresentationDomainID(rType, reader.GetRateUnitForRate(this._rateID), 
                    oper.OperType, oper.Product.ProductCategory, isForage, false);
                VariableRepresentation primaryRepresentation = 
                    RepresentationManager.Instance.Representations[representationDomainId] as VariableRepresentation;

                SectionRate sr = new SectionRate(reader.ActiveTaskRegion, primaryUom, primaryRepresentation, 
                    rType, this._rateID, this._meterID, null);
                oper.AddSectionRate(sr);

                if (!_oldStlyeRateID)
                {
                    sr.DataType = this._dataType;
                }

                oper.AddSectionRate(sr);
            } 
            #endregion            

            #region AppliedCrop handling
			if(oper.Product.ProductCategorySpecified && oper.Product.ProductCategory == ProductCategory.HARVEST_MATERIAL)
			{
				// The crop is taken from the harvest product type only while the crop ID is 0 or
				// 150. Once it holds another value, later RateIDs leave it unchanged.
				if(reader.Crop.CropId == 0 || reader.Crop.CropId == 150)
				{
					reader.Crop.CropId = oper.Product.ProductType;
					// Baled hay keeps its standard weight in a per-bale mass representation, and
					// every other crop in a per-bushel volume one. Only the representation and
					// unit change; the source value is carried over.
					if (reader.Crop.StdCropWeight != null)
					{
						//Another area where we need to "hard code" the unit of measure based on the unit system. 
						if(reader.Crop.CropId == (int) FundamentalCropIdentifiers.Hay_Baled 
							&& string.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightBale.DomainID,true,CultureInfo.InvariantCulture) != 0)
						{
							//for hay (bales) this HAS to be a mass representation
							UnitOfMeasure lb1bale = UnitSystemManager.Instance.UnitOfMeasures["lb1bale-1"];
							reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightBale, lb1bale, reader.Crop.StdCropWeight.SourceValue);
						}
						else if(reader.Crop.CropId != (int) FundamentalCropIdentifiers.Hay_Baled
							&& string.Compare(reader.Crop.StdCropWeight.Representation.DomainID, RepresentationInstanceList.vrCropWeightVolume.DomainID,true,CultureInfo.InvariantCulture) != 0)
						{
							UnitOfMeasure lb1bu = UnitSystemManager.Instance.UnitOfMeasures["lb1bu-1"];
							//for everything else it has to be a volume representation
							reader.Crop.StdCropWeight = new VariableNumber(RepresentationInstanceList.vrCropWeightVolume, lb1bu, reader.Crop.StdCropWeight.SourceValue);
						}
					} 
				}
			}				
			#endregion
		}
	}

	/// <summary>(5.6.2)</summary>
	[KeywordAttribute("ratesection")]
	[KeywordAttribute("RateSection")]
	public class RateSectionKeyword : GSDKeyword
	{
		private int _sectionID;
		private ArrayList _rateIDs = new ArrayList();	

		public RateSectionKeyword()
		{
			KeywordName = "RateSection";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);
			string[] parms = parameters.Split(' ');
			ArrayList arrLines = Utility.ArrayTakeOutSpaces(parms);
			this._sectionID = Convert.ToInt32(arrLines[0], CultureInfo.InvariantCulture.NumberFormat);
          
			// Every token after the section ID is a rate ID. Only a section ID leaves the list
			// empty, and Store then only checks the section.
			for(int i = 1, arrLinesCount = arrLines.Count; i < arrLinesCount; i++)
			{
				this._rateIDs.Add(Convert.ToInt32(arrLines[i], CultureInfo.InvariantCulture.NumberFormat));
			}
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file. (5.6.2)</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			ArrayList arrRates = new ArrayList(this._rateIDs); //this is here purely for error reporting

			// Stored after all keywords are read, so the section and every listed rate must
			// already exist. A missing one throws.
			Section sec = reader.ActiveTaskRegion.GetSection(this._sectionID);
			if(sec == null)
			{					
				throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSection, this._sectionID, KeywordName));
			}

			foreach(int rateid in this._rateIDs)
			{
				SectionRate sr = reader.ActiveTaskRegion.GetSectionRate(rateid);				
				if(sr == null)
				{					
					throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSectionRateByRate, arrRates[0], KeywordName));
				}

				// Links each rate to the section and registers its meter on the section.
				sr.Section = sec;
				sec.AddMeter(sr.MeterID);
			}
		}
	}

	/// <summary>(5.6.3)</summary>
	[KeywordAttribute("recordcontrol")]
	[KeywordAttribute("RecordControl")]
	public class RecordControlKeyword : GSDKeyword
	{
		private RecordControlType _recordControlType = RecordControlType.Task;

		public RecordControlKeyword()
		{
			KeywordName = "RecordControl";
		}
		
		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);
			try
			{			
				// Matches enum names ignoring case. Any parse failure is rethrown as an
				// ArgumentException that names the keyword and its text.
				this._recordControlType = (RecordControlType) Enum.Parse( typeof(RecordControlType),Parameters, true);
			}
			catch
			{
			   throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedRateControlTypeValue, this.KeywordName, this.Parameters));
			}		
		}
		
		/// <summary>Apply things after we have finished reading in the other keywords in the file. (5.6.3)</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

			// Once points have been assigned to the region, a different record-control value
			// starts a cloned region, so earlier points keep the old setting. The same value, or
			// no points yet, just updates the active region.
			if(reader.PointsAssignedToTaskRegion)
			{
				if(reader.ActiveTaskRegion.RecordControl != this._recordControlType)
				{
					reader.CloneTaskRegion();
				}
			}
			reader.ActiveTaskRegion.RecordControl = this._recordControlType;
		}
	}

	/// <summary>(5.6.4) New for S1000.</summary>
	[KeywordAttribute("residue")]
	[KeywordAttribute("Residue")]
	public class ResidueKeyword : GSDKeyword
	{
        private ResidueType _residueType;
		
		public ResidueKeyword()
		{
			KeywordName = "Residue";
		}
		
		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);
			try
			{
                this._residueType = (ResidueType)Enum.Parse(typeof(ResidueType), Parameters, true);
			}
			catch
			{
				throw new ArgumentException(string.Format(CultureInfo.CurrentCulture, Strings.UnexpectedResidueTypeValue, KeywordName, Parameters));
			}		
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");

            // Same rule as RecordControl: a changed residue type after points exist clones the
            // region instead of altering the points already recorded.
            if (reader.PointsAssignedToTaskRegion)
			{
                if (reader.ActiveTaskRegion.Residue != this._residueType)
				{
					reader.CloneTaskRegion();
				}
			}
            reader.ActiveTaskRegion.Residue = this._residueType;
		}
	}
    
	/// <summary>RFID Records (5.8)</summary>
	[KeywordAttribute("rfdate")]
	[KeywordAttribute("RFDate")]
	public class RFDateKeyword : KeywordDateValue
	{
		public RFDateKeyword()
		{
			KeywordName = "RFDate";
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			// RF keywords require an RFID line first, because RFID opens the block they write
			// into.
			if(reader.ActiveRFBlock == null)
			{
				throw new ApplicationException(Strings.NoRFIDKeyword);
			}
			
			// The base year is reset to January 1 of this date's year, which is what RFTime later
			// adds its seconds to.
			reader.BaseRFDateYear = new DateTime(Value.Date.Year,1,1,0,0,0,0);
			if(!reader.ActiveRFBlock.RFDateTimeSpecified)
			{
				reader.ActiveRFBlock.RFDateTime = reader.BaseRFDateYear;				
			}
			else
			{
				// RFTime came before RFDate, so the time-of-year offset is kept and moved onto
				// January 1 of reader.BaseYear. For example, an offset of 40 days 6 hours gives
				// February 10, 06:00 in that year.
				DateTime temp = reader.ActiveRFBlock.RFDateTime;

				// the time of day relative to the year time zero
				TimeSpan timeOfDay = temp - new DateTime(temp.Year,1,1,0,0,0,0);
				
				//recalculate the DateTime based on the year of the operation
				temp = new DateTime(reader.BaseYear.Year,1,1,0,0,0,0);
				temp = temp + timeOfDay;
				reader.ActiveRFBlock.RFDateTime = temp;
			}
		}
	}

	[KeywordAttribute("RFTime")]
	[KeywordAttribute("rftime")]
	public class RFTimeKeyword : KeywordIntValue
	{
		public RFTimeKeyword()
		{
			KeywordName = "RFTime";
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			if(reader.ActiveRFBlock == null)
			{
				throw new ApplicationException(Strings.NoRFIDKeyword);
			}
			
			// The value is seconds from January 1 of BaseRFDateYear, so it depends on an earlier
			// RFDate. For example, 86400 gives January 2, 00:00.
			TimeSpan ts = new TimeSpan(0,0,0,this.Value,0);
			DateTime dt = reader.BaseRFDateYear + ts;
			reader.ActiveRFBlock.RFDateTime = dt;
		}
	}

	[KeywordAttribute("rflat")]
	[KeywordAttribute("RFLat")]
	public class RFLatKeyword : KeywordDoubleValue 
	{
		public RFLatKeyword()
		{
			KeywordName = "RFLat";
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			if(reader.ActiveRFBlock == null)
			{
				throw new ApplicationException(Strings.NoRFIDKeyword);
			}
			reader.ActiveRFBlock.Latitude = this.Value;
		}
	}

    [KeywordAttribute("RFLon")]
	[KeywordAttribute("rflon")]
	public class RFLonKeyword : KeywordDoubleValue 
	{
		public RFLonKeyword()
		{
			KeywordName = "RFLon";
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			if(reader.ActiveRFBlock == null)
			{
				throw new ApplicationException(Strings.NoRFIDKeyword);
			}
			reader.ActiveRFBlock.Longitude = this.Value;
		}
	}

	[KeywordAttribute("rfweight")]
	[KeywordAttribute("RFWeight")]
	public class RFWeightKeyword : KeywordVariableNumberValue
	{
		/// <summary>
		/// RF weights are always read as kilograms of total mass.
		/// </summary>
		private UnitOfMeasure _uomKg=UnitSystemManager.Instance.UnitOfMeasures["kg"];
		public RFWeightKeyword()
		{
			KeywordName = "RFWeight";
		}
		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get{return _uomKg;}
		}
		protected override VariableRepresentation Representation
		{
			get{return RepresentationInstanceList.vrYieldTotalMass;}							
		}
		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			if(reader.ActiveRFBlock == null)
			{
				throw new ApplicationException(Strings.NoRFIDKeyword);
			}
			reader.ActiveRFBlock.Weight = this.Value;
		}
	}

	[KeywordAttribute("rfid")]
	[KeywordAttribute("RFID")]
	public class RFIDKeyword : KeywordStringValue
	{
		public RFIDKeyword()
		{
			KeywordName = "RFID";
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file.</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			// Each RFID starts a new block, and the RF keywords that follow apply to it until the
			// next RFID.
			reader.CreateNewRFBlock(this.Value);
		}
	}

	/// <summary>This keyword refers to the GeoSip .bin file that describes the operations parameters (5.6.5)</summary>
	[KeywordAttribute("rxfilename")]
	[KeywordAttribute("RxFileName")]
	public class RxFileNameKeyword : GSDKeyword
	{
		private int _operationID;
		private string _fileName = string.Empty;

		public RxFileNameKeyword()
		{
			KeywordName = "RxFileName";
		}
		
		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);
			string[] parms = parameters.Split(' ');
			ArrayList arrLines = Utility.ArrayTakeOutSpaces(parms);
			this._operationID = Convert.ToInt32(arrLines[0], CultureInfo.InvariantCulture.NumberFormat);
			// The file name is taken from the second token.
			this._fileName = arrLines[1].ToString();
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file. (5.6.5)</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
			
			// An unknown operation ID is not an error here. The name is kept on the task so it can
			// be matched later.
			Operation op = reader.ActiveTaskRegion.GetOperation(this._operationID);
			// Not scary if not found it may be a prescription PSO
			if (op == null)
			{
				// Store for later reference
				reader.Task.StoreRxFileName(this._operationID, this._fileName);
				return;
			}			
			op.RxFileName = this._fileName;
		}
	}

	[KeywordAttribute("satellites")]
	[KeywordAttribute("Satellites")]
	public class SatellitesKeyword : GSDKeyword
	{
		public SatellitesKeyword()
		{
			KeywordName = "Satellites";
		}
		
		public override void Store(GSDReader reader)
		{
			// The keyword is accepted so the line parses, but nothing is stored.
			if(reader == null) throw new ArgumentNullException("reader");			
		}
	}

	/// <summary>The optional keyword allows a section of bouts to be turned on and off. 
	/// If section has a sectionID of zero, all sections should be turned off or on. 
	/// (5.6.6)</summary><example>Section 1 0</example>
	[KeywordAttribute("section")]
	[KeywordAttribute("Section")]
	public class SectionKeyword : GSDKeyword
	{
        private DefinedTypeValue _recordingStatus;
		private int _sectionID;

		public SectionKeyword()
		{
			KeywordName = "Section";
		}
		
		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);
			string[] parms = parameters.Split(' ');
			ArrayList arrLines = Utility.ArrayTakeOutSpaces(parms);
			this._sectionID = Convert.ToInt32(arrLines[0], CultureInfo.InvariantCulture.NumberFormat);
			DefinedRepresentation tempDef = RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation;
            // Any token other than "on", compared ignoring case, is treated as off.
            string enumID = string.Compare(arrLines[1].ToString(),"on", true, CultureInfo.InvariantCulture) == 0 ? "dtiRecordingStatusOn" : "dtiRecordingStatusOff";
			EnumerationMember recStatus = tempDef.EnumerationMembers[enumID];
            _recordingStatus = new DefinedTypeValue(tempDef, recStatus);
		}

		/// <summary>Apply things after we have finished reading in the other keywords in the file. (5.6.7)</summary>
		public override void Store(GSDReader reader)
		{
			if(reader == null) throw new ArgumentNullException("reader");
		    // Section ID 0 applies the status to every section in the active region. Any other ID
		    // must exist, or an exception is thrown.
		    if (_sectionID == 0)
            {
                // Section ID 0 means all sections. See the GSD Implementation Guide Section 5.6.5
                foreach (Section sec in reader.ActiveTaskRegion.Section)
                {
                    reader.InfrequentlyChangingDataMap.SetSectionStatus(sec, _recordingStatus);
                }                
            }
            else
            {
			    Section sec = reader.ActiveTaskRegion.GetSection(_sectionID);
                if (sec == null)
                {
                    throw new ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSection, _sectionID, KeywordName));
                }
                
                reader.InfrequentlyChangingDataMap.SetSectionStatus(sec, _recordingStatus);
            }
		}
	}
}

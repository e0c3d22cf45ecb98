/*
 * Walks the blocks of a log stream to derive harvest, application, fuel, area and time totals,
 * each returned as a unit-tagged number and, for most of them, converted into a display unit
 * picked per quantity. The constructor reads the crop weight and baseline moisture, then makes one
 * pass over every shape to fill the per-shape sample lists, the recording time and the forage and
 * lint state, and last fills the unit mask table for English or Metric. The public getters combine
 * those samples, and several take totals from other getters, such as total wet weight or area
 * worked, as inputs, so callers chain them. The area, fuel and applied-material getters instead
 * walk the stream's shapes again themselves, resetting each layer's cursor first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Log;
using RallaRia.GISGeneral.Interfaces;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Accumulators
{
	/// <summary>
	/// Holds state filled once at construction; the getters read that state without changing it,
	/// though the walking getters move the spatial layers' shape cursors.
	/// </summary>
	public class TotalsAccumulator
	{
		/// <summary>
		/// Reads the crop for each block: the inner loop stops at the first operation that has a
		/// crop, but the outer loop goes on, so a later block's crop overwrites the weight and
		/// moisture from an earlier one. With no crop anywhere, weight and averageMoisture stay
		/// null.
		/// </summary>
		public TotalsAccumulator(ILogStream stream, int unitPref)
		{
			this.logStream = stream;
			foreach (ILogBlock iLogBlock in stream.LogBlocks)
			{
				ILogTaskRegion taskRegion = iLogBlock.ConfigBlock.TaskRegion;
				foreach (ILogOperation logOperation in taskRegion.LogOperations)
				{
					if (logOperation.Crop != null)
					{
						this.weight = logOperation.Crop.Weight;
						// A harvest operation of this type gets a zero percent baseline moisture,
						// so GetTotalDryWeight then scales only by the measured moisture.
						if (OperationTypeHelper.IsHarvestSPFHOp(logOperation.Type))
						{
							this.averageMoisture = new BaseNumber(0.0, UnitSystemManager.Instance.UnitOfMeasures["prcnt"], UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);
							break;
						}
						this.averageMoisture = logOperation.Crop.StandardPayableMoisture;
						break;
					}
				}
			}
			// The unit masks are filled last; the sample pass does not read them, but
			// getWeightDiagnostics and the public getters do, so those are usable only once the
			// constructor has finished.
			this.setWeightDiagnostics();
			this.SetUnitPreference(unitPref);
		}

		/// <summary>
		/// Maps each result key to a unit DomainID string: a preference of 1 selects the English
		/// system, and any other value, including 0 or a negative, selects Metric. Hashtable.Add
		/// throws on a repeated key, so this can run only once per instance.
		/// </summary>
		private void SetUnitPreference(int pref)
		{
			if (pref == 1)
			{
				this.unitMasks.Add("TotalWetWeight", this.getRepresentationUOM(36, "English"));
				this.unitMasks.Add("TotalWetWeightForage", this.getRepresentationUOM(195, "English"));
				this.unitMasks.Add("TotalDryWeight", this.getRepresentationUOM(40, "English"));
				this.unitMasks.Add("TotalDryWeightForage", this.getRepresentationUOM(186, "English"));
				this.unitMasks.Add("TotalArea", this.getRepresentationUOM(67, "English"));
				this.unitMasks.Add("FuelUsage", this.getRepresentationUOM(100, "English"));
				this.unitMasks.Add("LengthOfCut", this.getRepresentationUOM(146, "English"));
				this.unitMasks.Add("InoculantDosing", this.getRepresentationUOM(205, "English"));
				this.unitMasks.Add("TillageDepth", this.getRepresentationUOM(53, "English"));
				this.unitMasks.Add("QtyAppliedVolumeByArea", this.getRepresentationUOM(69, "English"));
				this.unitMasks.Add("SeedQtyAppliedMassByArea", this.getRepresentationUOM(71, "English"));
				this.unitMasks.Add("SeedQtyAppliedSeedByArea", this.getRepresentationUOM(70, "English"));
				return;
			}
			this.unitMasks.Add("TotalWetWeight", this.getRepresentationUOM(36, "Metric"));
			this.unitMasks.Add("TotalWetWeightForage", this.getRepresentationUOM(195, "Metric"));
			this.unitMasks.Add("TotalDryWeight", this.getRepresentationUOM(40, "Metric"));
			this.unitMasks.Add("TotalDryWeightForage", this.getRepresentationUOM(186, "Metric"));
			this.unitMasks.Add("TotalArea", this.getRepresentationUOM(67, "Metric"));
			this.unitMasks.Add("FuelUsage", this.getRepresentationUOM(100, "Metric"));
			this.unitMasks.Add("LengthOfCut", this.getRepresentationUOM(146, "Metric"));
			this.unitMasks.Add("InoculantDosing", this.getRepresentationUOM(205, "Metric"));
			this.unitMasks.Add("TillageDepth", this.getRepresentationUOM(53, "Metric"));
			this.unitMasks.Add("QtyAppliedVolumeByArea", this.getRepresentationUOM(69, "Metric"));
			this.unitMasks.Add("SeedQtyAppliedMassByArea", this.getRepresentationUOM(71, "Metric"));
			this.unitMasks.Add("SeedQtyAppliedSeedByArea", this.getRepresentationUOM(70, "Metric"));
		}

		/// <summary>
		/// Looks up the representation at the given index, which must be a VariableRepresentation
		/// for the cast to give an object, and returns the DomainID of the first default unit whose
		/// system name matches; when none matches it returns string.Empty.
		/// </summary>
		private string getRepresentationUOM(int vrDomainID, string uomSystemName)
		{
			foreach (object obj in (RepresentationManager.Instance.Representations[vrDomainID] as VariableRepresentation).UnitOfMeasureDefaults)
			{
				UnitOfMeasurePreference unitOfMeasurePreference = (UnitOfMeasurePreference)obj;
				if (unitOfMeasurePreference.UnitOfMeasureSystem.Name == uomSystemName)
				{
					return unitOfMeasurePreference.UnitOfMeasure.DomainID;
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// Makes one pass over every shape of every block. Elapsed time grows by the shape's
		/// DeltaTime only when at least one section is recording, while the meter samples are taken
		/// from every shape regardless of recording state.
		/// </summary>
		private void setWeightDiagnostics()
		{
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				ILogTaskRegion taskRegion = iLogBlock.ConfigBlock.TaskRegion;
				ILogTaskRegionSpatialShapeLayer spatialLayer = taskRegion.SpatialLayer;
				spatialLayer.ResetShapeCursor();
				while (spatialLayer.MoveToNextShape())
				{
					// The flag ends both the section loop and the configuration loop, so a shape
					// adds its time at most once even when several sections are on.
					bool flag = false;
					// Counts every shape in every block, whether or not any section was recording.
					this.numLogBlocks++;
					foreach (IEquipmentConfiguration equipmentConfiguration in iLogBlock.ConfigBlock.EquipmentConfigurations)
					{
						foreach (ISection iSection in equipmentConfiguration.Sections)
						{
							if (iSection.RecordingState == RecordingState.On)
							{
								// The first recording shape's DeltaTime becomes the starting
								// value, so the sum keeps that shape's unit.
								this.elapsedTime = ((this.elapsedTime == null) ? spatialLayer.DeltaTime.Value : this.elapsedTime.Add(spatialLayer.DeltaTime.Value));
								flag = true;
								break;
							}
						}
						if (flag)
						{
							break;
						}
					}
					foreach (ILogOperation logOperation in taskRegion.LogOperations)
					{
						// Any harvest operation of this type in any block sets the flag for good;
						// the flag switches the wet and dry weight totals to the forage unit
						// masks.
						if (OperationTypeHelper.IsHarvestSPFHOp(logOperation.Type))
						{
							this.weightEditedInDiagnostics = true;
						}
						foreach (IMeter iMeter in logOperation.Meters)
						{
							if (!iMeter.HasRates)
							{
								continue;
							}
							INumber value = null;
							// A meter with a measured VR column is handled here and never falls
							// through to the target-element branch, even when its column has no
							// value for this shape.
							if (iMeter.MeasuredElement != null && ((IEquipmentElement)iMeter.MeasuredElement).IsVRColumn)
							{
								if (((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value == null)
								{
									continue;
								}
								value = ((ISpatialValueRepresentationNumber)((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value).Value;
								if (value == null)
								{
									continue;
								}
								// Turnout is overwritten on each measured sample, so averageLint
								// ends as the turnout of the last such meter read in the pass.
								this.averageLint = iMeter.MeasuredElement.Turnout;
								// The three yield domains feed one list; a sample with any other
								// domain ID is read but stored in no list.
								switch (((IEquipmentElement)iMeter.MeasuredElement).Representation.DomainID)
								{
								case "vrYieldMass":
								case "vrYieldWetMass":
								case "vrYieldWetMassForage":
									this.wtAccumulator.Add(value);
									break;
								case "vrHarvestMoisture":
									this.moistureAccumulator.Add(value);
									break;
								case "vrInoculantDosing":
									this.ioAccumulator.Add(value);
									break;
								case "vrLengthOfCut":
									this.locAccumulator.Add(value);
									break;
								}
							}
							else if (iMeter.TargetElement != null && iMeter.TargetElement.IsVRColumn)
							{
								value = ((ISpatialValueRepresentationNumber)iMeter.TargetElement.VRSpatialColumn.Value).Value;
								// Of the target elements, only the tillage depth target is kept;
								// its samples are later averaged on their own.
								if (value != null && iMeter.TargetElement.Representation.DomainID == "vrTillageDepthTarget")
								{
									this.dialAccumulator.Add(value);
								}
							}
						}
					}
				}
			}
		}

		/// <summary>
		/// Computes the material one operation applied in one block. For each shape and each
		/// recording section, it sums the rates of the operation's meters that cover that section
		/// and multiplies the sum by the shape's distance in metres and the section's width in
		/// metres. Example: a 10 m step, a 3 m section and a rate of 2 add 10 × 3 × 2 = 60.
		/// </summary>
		private INumber getWeightDiagnostics(ILogBlock block, ILogOperation lOp)
		{
			ILogTaskRegionSpatialShapeLayer spatialLayer = block.ConfigBlock.TaskRegion.SpatialLayer;
			bool hasAppliedVolume = false;
			bool hasAppliedMass = false;
			bool hasAppliedSeeds = false;
			INumber value = null;
			spatialLayer.ResetShapeCursor();
			while (spatialLayer.MoveToNextShape())
			{
				// Distance is converted to metres so that distance × width is an area in square
				// metres whatever unit the log stores.
				INumber value2 = new BaseNumber(spatialLayer.DeltaDistance.Value.SourceValue, spatialLayer.DeltaDistance.Value.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["m"]);
				foreach (IEquipmentConfiguration equipmentConfiguration in block.ConfigBlock.EquipmentConfigurations)
				{
					foreach (ISection iSection in equipmentConfiguration.Sections)
					{
						if (iSection.RecordingState != RecordingState.On)
						{
							continue;
						}
						INumber rate = null;
						foreach (IMeter iMeter in lOp.Meters)
						{
							if (!iMeter.Sections.Contains(iSection) || !iMeter.HasRates)
							{
								continue;
							}
							INumber number2 = null;
							string domainID = string.Empty;
							// As in the sample pass, a measured VR column with no value leaves
							// number2 null, and the metered element is not tried.
							if (iMeter.MeasuredElement != null && ((IEquipmentElement)iMeter.MeasuredElement).IsVRColumn)
							{
								if (((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value != null)
								{
									number2 = ((ISpatialValueRepresentationNumber)((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value).Value;
									domainID = ((IEquipmentElement)iMeter.MeasuredElement).Representation.DomainID;
								}
							}
							else if (iMeter.MeteredElement != null && iMeter.MeteredElement.IsVRColumn && iMeter.MeteredElement.VRSpatialColumn.Value != null)
							{
								number2 = ((ISpatialValueRepresentationNumber)iMeter.MeteredElement.VRSpatialColumn.Value).Value;
								domainID = iMeter.MeteredElement.Representation.DomainID;
							}
							// domainID starts as string.Empty, so it is null only when the
							// element's Representation reports a null DomainID.
							if (number2 == null || domainID == null)
							{
								continue;
							}
							switch (domainID)
							{
							case "vrAppRateVolumeMeasured":
							case "vrAppRateVolumeMetered":
								hasAppliedVolume = true;
								break;
							case "vrAppRateMassMeasured":
							case "vrAppRateMassMetered":
							case "vrSeedRateMassMeasured":
							case "vrSeedRateMassMetered":
								hasAppliedMass = true;
								break;
							case "vrSeedRateSeedsMeasured":
							case "vrSeedRateSeedsMetered":
								hasAppliedSeeds = true;
								break;
							// Any other domain skips the add, so rates of other kinds never enter
							// the sum even when they sit on a meter for this section.
							default:
								continue;
							}
							rate = ((rate == null) ? number2 : rate.Add(number2));
						}
						if (rate != null)
						{
							INumber width = new BaseNumber(iSection.Width.TargetValue, iSection.Width.TargetUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["m"]);
							// Distance and width enter in metres and the rate in its logged unit;
							// the product's unit comes from those three factors.
							INumber applied = new BaseNumber(value2.TargetValue, value2.TargetUnitOfMeasure) * new BaseNumber(width.TargetValue, width.TargetUnitOfMeasure) * new BaseNumber(rate.SourceValue, rate.SourceUnitOfMeasure);
							value = ((value == null) ? applied : value.Add(applied));
						}
					}
				}
			}
			// A null or non-positive total is returned as it is, without conversion to a display
			// unit.
			if (value == null || !(value.SourceValue > 0.0))
			{
				return value;
			}
			// A positive total means at least one flag is set, because a rate is only added after
			// its domain matches one of the flag cases. When several kinds occur, volume wins over
			// mass, and mass over seeds.
			string uom = string.Empty;
			if (hasAppliedVolume)
			{
				uom = this.unitMasks["QtyAppliedVolumeByArea"].ToString();
			}
			else if (hasAppliedMass)
			{
				uom = this.unitMasks["SeedQtyAppliedMassByArea"].ToString();
			}
			else if (hasAppliedSeeds)
			{
				uom = this.unitMasks["SeedQtyAppliedSeedByArea"].ToString();
			}
			return new BaseNumber(value.SourceValue, value.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[uom]);
		}

		/// <summary>
		/// Divides the total wet weight by the crop Weight read in the constructor, then rebuilds
		/// the quotient with the same source and target unit, so it is returned unconverted.
		/// Example: 2720 over a Weight of 27.2 gives 100. Returns null when either value is null.
		/// </summary>
		public INumber GetTotalWetYield(INumber totalWetWeight)
		{
			INumber number = null;
			if (totalWetWeight != null && this.weight != null)
			{
				number = new BaseNumber(totalWetWeight.TargetValue, totalWetWeight.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Computes the same quotient as GetTotalWetYield, then divides it by the area worked; a
		/// missing, zero or negative area returns null. Example: 100 over an area of 40 gives 2.5.
		/// </summary>
		public INumber GetAverageWetYield(INumber totalWetWeight, INumber areaWorked)
		{
			INumber number = null;
			if (totalWetWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0 && this.weight != null)
			{
				// This divides by the crop weight, which the condition above requires to be set.
				INumber number2 = new BaseNumber(totalWetWeight.TargetValue, totalWetWeight.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(number2.SourceValue, number2.SourceUnitOfMeasure) / new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Dry counterpart of GetTotalWetYield: the dry weight over the crop Weight, returned in
		/// the quotient's own unit, or null when either is missing.
		/// </summary>
		public INumber GetTotalDryYield(INumber totalDryWeight)
		{
			INumber number = null;
			if (totalDryWeight != null && this.weight != null)
			{
				number = new BaseNumber(totalDryWeight.TargetValue, totalDryWeight.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Divides the dry weight by the crop Weight and then by the area; returns null when the
		/// dry weight or the area is missing or the area is not above zero.
		/// </summary>
		public INumber GetAverageDryYield(INumber totalDryWeight, INumber areaWorked)
		{
			INumber number = null;
			if (totalDryWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0)
			{
				INumber number2 = new BaseNumber(totalDryWeight.TargetValue, totalDryWeight.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(number2.SourceValue, number2.SourceUnitOfMeasure) / new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Sums only the positive weight samples, starting from zero in the first sample's unit.
		/// Example: samples 5, −1 and 3 give 8. The sum is converted to the forage or the regular
		/// wet weight mask depending on the harvest flag; with no samples the result is null.
		/// </summary>
		public INumber GetTotalWetWeight()
		{
			INumber number = null;
			if (this.wtAccumulator.Count <= 0)
			{
				return number;
			}
			number = new BaseNumber(0.0, this.wtAccumulator[0].SourceUnitOfMeasure);
			for (int i = 0; i < this.wtAccumulator.Count; i++)
			{
				if (this.wtAccumulator[i].SourceValue > 0.0)
				{
					number = number.Add(this.wtAccumulator[i]);
				}
			}
			string uom;
			if (this.weightEditedInDiagnostics)
			{
				uom = this.unitMasks["TotalWetWeightForage"].ToString();
			}
			else
			{
				uom = this.unitMasks["TotalWetWeight"].ToString();
			}
			return new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[uom]);
		}

		/// <summary>
		/// Total wet weight per unit of area worked, in the quotient's own unit; null unless both
		/// values are given and the area is above zero. Example: 8 over 2 gives 4.
		/// </summary>
		public INumber GetAverageWetWeight(INumber totalWetWeight, INumber areaWorked)
		{
			INumber number = null;
			if (totalWetWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0)
			{
				number = new BaseNumber(totalWetWeight.TargetValue, totalWetWeight.TargetUnitOfMeasure) / new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Scales wet weight to the crop's baseline moisture as wet × (100 − max(measured,
		/// baseline)) / (100 − baseline). Example: wet 1000, measured 20 and baseline 15 give 1000
		/// × 80 / 85 ≈ 941.2. Math.Max raises a measured 10 to 15, giving 1000, so a moisture below
		/// the baseline leaves the weight unchanged. Both moisture values must be set whenever a
		/// wet weight is given.
		/// </summary>
		public INumber GetTotalDryWeight(INumber averageMoisture, INumber totalWetWeight)
		{
			double num = 0.0;
			INumber number = null;
			if (totalWetWeight != null)
			{
				num = totalWetWeight.TargetValue * (100.0 - Math.Max(averageMoisture.TargetValue, this.averageMoisture.TargetValue)) / (100.0 - this.averageMoisture.TargetValue);
				string uom;
				if (this.weightEditedInDiagnostics)
				{
					uom = this.unitMasks["TotalDryWeightForage"].ToString();
				}
				else
				{
					uom = this.unitMasks["TotalDryWeight"].ToString();
				}
				// The value is tagged with the wet weight's target unit and converted into the
				// forage or the regular dry weight mask.
				number = new BaseNumber(num, totalWetWeight.TargetUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[uom]);
			}
			return number;
		}

		/// <summary>
		/// Dry weight per unit of area, returned unconverted; null when either value is missing or
		/// the area is not above zero.
		/// </summary>
		public INumber GetAverageDryWeight(INumber totalDryWeight, INumber areaWorked)
		{
			INumber number = null;
			if (totalDryWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0)
			{
				number = new BaseNumber(totalDryWeight.TargetValue, totalDryWeight.TargetUnitOfMeasure) / new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Area worked per hour of recording time. Example: an elapsed time of 36,000,000 converts
		/// to 10 hours, and 20 units of area over that give 2 per hour.
		/// </summary>
		public INumber GetProductivity(INumber areaWorked)
		{
			INumber number = null;
			if (areaWorked != null && this.elapsedTime != null)
			{
				// Elapsed time is treated as milliseconds. If no section ever recorded it is still
				// null, and no productivity is given.
				INumber hours = new BaseNumber(this.elapsedTime.SourceValue, UnitSystemManager.Instance.UnitOfMeasures["ms"], UnitSystemManager.Instance.UnitOfMeasures["hr"]);
				if (hours.TargetValue > 0.0)
				{
					number = new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure) / new BaseNumber(hours.TargetValue, hours.TargetUnitOfMeasure);
					number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
				}
			}
			return number;
		}

		/// <summary>
		/// For each block and operation, walks all shapes again and sums distance × total recording
		/// width, then merges the results across blocks by operation GroupID.
		/// </summary>
		public List<LogOperationValues> GetTotalAreaWorked()
		{
			List<LogOperationValues> list = new List<LogOperationValues>();
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				ILogTaskRegionSpatialShapeLayer spatialLayer = iLogBlock.ConfigBlock.TaskRegion.SpatialLayer;
				foreach (ILogOperation logOperation in iLogBlock.ConfigBlock.TaskRegion.LogOperations)
				{
					// The accumulator starts as 0 m × 0 m so that its unit is square metres; each
					// shape's area is tagged with that unit before it is added.
					INumber totalAreaAcum = new BaseNumber(0.0, UnitSystemManager.Instance.UnitOfMeasures["m"]) * new BaseNumber(0.0, UnitSystemManager.Instance.UnitOfMeasures["m"]);
					// The cursor is reset for each operation because each operation walks the same
					// shapes again.
					spatialLayer.ResetShapeCursor();
					while (spatialLayer.MoveToNextShape())
					{
						INumber number = new BaseNumber(spatialLayer.DeltaDistance.Value.SourceValue, spatialLayer.DeltaDistance.Value.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["m"]);
						INumber number2 = null;
						// Width comes only from the sections of the operation's first meter; an
						// operation with no meters has no sections, so its shapes add no area.
						foreach (ISection iSection in (logOperation.Meters.Count > 0) ? logOperation.Meters[0].Sections : new List<ISection>())
						{
							if (iSection.RecordingState == RecordingState.On)
							{
								number2 = ((number2 == null) ? iSection.Width : number2.Add(iSection.Width));
							}
						}
						if (number2 == null)
						{
							continue;
						}
						number2 = new BaseNumber(number2.SourceValue, number2.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["m"]);
						// Example: a 5 m step with two recording sections of 3 m each adds 5 × 6 =
						// 30 square metres.
						totalAreaAcum = totalAreaAcum.Add(new BaseNumber(number.TargetValue * number2.TargetValue, totalAreaAcum.SourceUnitOfMeasure));
					}
					INumber value = new BaseNumber(totalAreaAcum.SourceValue, totalAreaAcum.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["TotalArea"].ToString()]);
					bool flag = false;
					// Operations that share a GroupID, in this block or another, add into the
					// first entry made for that group, which keeps the first operation's type
					// text. The list holds one entry per GroupID, in the order the groups were
					// first seen.
					if (list.Count > 0)
					{
						foreach (LogOperationValues logOperationValues in list)
						{
							if (logOperationValues.LogOperationGroupId == logOperation.GroupID)
							{
								flag = true;
								logOperationValues.Value.AddInPlace(value);
								break;
							}
						}
					}
					if (!flag)
					{
						LogOperationValues item = new LogOperationValues(logOperation.Type.ToString(), logOperation.GroupID, value);
						list.Add(item);
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Weight-weighted mean of the moisture samples, divided by the given total wet weight.
		/// Example: weights 10 and 30 with moistures 20 and 16 give (200 + 480) / 40 = 17. Returns
		/// zero percent, not null, when any input is missing or the total is not positive.
		/// </summary>
		public INumber GetAverageMoisture(INumber totalWetWeight)
		{
			double num = 0.0;
			INumber number = new BaseNumber(0.0, UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);
			if (totalWetWeight != null && this.wtAccumulator.Count > 0 && totalWetWeight.SourceValue > 0.0 && this.moistureAccumulator.Count > 0)
			{
				for (int i = 0; i < this.wtAccumulator.Count && i < this.moistureAccumulator.Count; i++)
				{
					// Weighted average: each weight sample is paired by index with the moisture
					// sample. This relies on both lists being filled in the same order; pairing
					// stops at the end of the shorter list.
					num += this.wtAccumulator[i].SourceValue * this.moistureAccumulator[i].SourceValue;
				}
				// The product sum is tagged with the first weight sample's unit and converted to
				// the total's source unit, so the division compares like units.
				BaseNumber baseNumber = new BaseNumber(num, this.wtAccumulator[0].SourceUnitOfMeasure, totalWetWeight.SourceUnitOfMeasure);
				number = new BaseNumber(baseNumber.TargetValue / totalWetWeight.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Weight-weighted mean length of cut: the sum of weight × length over paired samples,
		/// divided by the total wet weight, which must be non-null whenever both lists hold
		/// samples. Example: weights 10 and 30 with lengths 12 and 20 give (120 + 600) / 40 = 18.
		/// </summary>
		public INumber GetAverageLengthOfCut(INumber totalWetWeight)
		{
			double num = 0.0;
			INumber number = null;
			if (this.wtAccumulator.Count > 0 && this.locAccumulator.Count > 0)
			{
				// Built with a value of 1 only to carry the first length sample's unit into the
				// final number.
				number = new BaseNumber(1.0, this.locAccumulator[0].SourceUnitOfMeasure);
				for (int i = 0; i < this.wtAccumulator.Count && i < this.locAccumulator.Count; i++)
				{
					num += this.wtAccumulator[i].SourceValue * this.locAccumulator[i].SourceValue;
				}
				number = new BaseNumber(num / totalWetWeight.SourceValue, number.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["LengthOfCut"].ToString()]);
			}
			return number;
		}

		/// <summary>
		/// Dry matter is 100 minus the moisture percentage: a moisture of 17 gives 83 percent. The
		/// result is null only when no moisture is passed.
		/// </summary>
		public INumber GetDryMatter(INumber averageMoisture)
		{
			INumber result = null;
			if (averageMoisture != null)
			{
				result = new BaseNumber(100.0 - averageMoisture.SourceValue, UnitSystemManager.Instance.UnitOfMeasures["prcnt"], UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);
			}
			return result;
		}

		/// <summary>
		/// Plain mean of the tillage depth samples, tagged with the first sample's unit and
		/// converted to the tillage depth mask. Example: 10, 12 and 14 give 12. With no samples the
		/// result is null.
		/// </summary>
		public INumber GetAverageTillageDepth()
		{
			double num = 0.0;
			INumber number = null;
			if (this.dialAccumulator.Count > 0)
			{
				for (int i = 0; i < this.dialAccumulator.Count; i++)
				{
					num += this.dialAccumulator[i].SourceValue;
				}
				// The depth sum is divided by the number of depth samples, so shapes without a
				// depth reading do not lower the average.
				number = new BaseNumber(num / (double)this.dialAccumulator.Count, this.dialAccumulator[0].SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["TillageDepth"].ToString()]);
			}
			return number;
		}

		/// <summary>
		/// Walks every shape again and, for each task measurement whose meter target is a
		/// fuel-rate-per-hour VR column with a value, adds seconds × rate / 3600. Example: a 60
		/// second step at 18 per hour adds 0.3.
		/// </summary>
		public INumber GetFuelUsage()
		{
			INumber number = null;
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				ILogTaskRegion taskRegion = iLogBlock.ConfigBlock.TaskRegion;
				ILogTaskRegionSpatialShapeLayer spatialLayer = taskRegion.SpatialLayer;
				spatialLayer.ResetShapeCursor();
				while (spatialLayer.MoveToNextShape())
				{
					INumber value = new BaseNumber(spatialLayer.DeltaTime.Value.SourceValue, spatialLayer.DeltaTime.Value.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["sec"]);
					foreach (ITaskMeasurement taskMeasurement in taskRegion.TaskMeasurements)
					{
						if (taskMeasurement.Meter.TargetElement != null && taskMeasurement.Meter.TargetElement.IsVRColumn && taskMeasurement.Meter.TargetElement.Representation.DomainID == "vrFuelRatePerHour" && taskMeasurement.Meter.TargetElement.VRSpatialColumn.Value != null)
						{
							INumber value2 = ((ISpatialValueRepresentationNumber)taskMeasurement.Meter.TargetElement.VRSpatialColumn.Value).Value;
							if (value2 == null)
							{
								continue;
							}
							if (number == null)
							{
								// The first rate found sets the accumulator's unit as 0 seconds
								// times 0 of the rate unit; each later addition is tagged with
								// that same unit.
								number = new BaseNumber(0.0, value.TargetUnitOfMeasure) * new BaseNumber(0.0, value2.SourceUnitOfMeasure);
							}
							number = number.Add(new BaseNumber(value.TargetValue * value2.SourceValue / 3600.0, number.SourceUnitOfMeasure));
						}
					}
				}
			}
			// As with applied material, a null or non-positive total is returned unconverted.
			if (number == null || !(number.SourceValue > 0.0))
			{
				return number;
			}
			return new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["FuelUsage"].ToString()]);
		}

		/// <summary>
		/// Wet weight per hour of recording time; null when the weight or the time is missing or
		/// the time is zero. Example: 3000 over 10 hours gives 300.
		/// </summary>
		public INumber GetWetThroughput(INumber totalWetWeight)
		{
			INumber number = null;
			if (totalWetWeight != null && this.elapsedTime != null)
			{
				INumber hours = new BaseNumber(this.elapsedTime.SourceValue, UnitSystemManager.Instance.UnitOfMeasures["ms"], UnitSystemManager.Instance.UnitOfMeasures["hr"]);
				if (hours.TargetValue > 0.0)
				{
					number = new BaseNumber(totalWetWeight.TargetValue, totalWetWeight.TargetUnitOfMeasure) / new BaseNumber(hours.TargetValue, hours.TargetUnitOfMeasure);
					number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
				}
			}
			return number;
		}

		/// <summary>
		/// Sums weight × inoculant dose over the paired samples. Example: weights 10 and 20 with
		/// doses 2 and 3 give 20 + 60 = 80. The sum is converted to the inoculant dosing mask only
		/// when it is positive; otherwise the zero-based product is returned unconverted.
		/// </summary>
		public INumber GetTotalInoculantDosing()
		{
			INumber number = null;
			if (this.wtAccumulator.Count > 0 && this.ioAccumulator.Count > 0)
			{
				number = new BaseNumber(0.0, this.wtAccumulator[0].SourceUnitOfMeasure) * new BaseNumber(0.0, this.ioAccumulator[0].TargetUnitOfMeasure);
				for (int i = 0; i < this.wtAccumulator.Count && i < this.ioAccumulator.Count; i++)
				{
					number = number.Add(new BaseNumber(this.wtAccumulator[i].SourceValue, this.wtAccumulator[i].SourceUnitOfMeasure) * new BaseNumber(this.ioAccumulator[i].TargetValue, this.ioAccumulator[i].TargetUnitOfMeasure));
				}
				if (number.SourceValue > 0.0)
				{
					number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["InoculantDosing"].ToString()]);
				}
			}
			return number;
		}

		/// <summary>
		/// Computes the same weight × dose total as GetTotalInoculantDosing and divides it by the
		/// given total wet weight, which must then be non-null. Example: 80 over 30 gives about
		/// 2.67. A non-positive total returns null.
		/// </summary>
		public INumber GetAverageInoculantDosing(INumber totalWetWeight)
		{
			INumber number = null;
			if (this.wtAccumulator.Count > 0 && this.ioAccumulator.Count > 0)
			{
				INumber number2 = new BaseNumber(0.0, this.wtAccumulator[0].SourceUnitOfMeasure) * new BaseNumber(0.0, this.ioAccumulator[0].TargetUnitOfMeasure);
				for (int i = 0; i < this.wtAccumulator.Count; i++)
				{
					number2 = number2.Add(new BaseNumber(this.wtAccumulator[i].SourceValue, this.wtAccumulator[i].SourceUnitOfMeasure) * new BaseNumber(this.ioAccumulator[i].TargetValue, this.ioAccumulator[i].TargetUnitOfMeasure));
				}
				if (number2.SourceValue > 0.0)
				{
					number2 = new BaseNumber(number2.SourceValue, number2.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures[this.unitMasks["InoculantDosing"].ToString()]);
					number = new BaseNumber(number2.TargetValue, number2.TargetUnitOfMeasure) / new BaseNumber(totalWetWeight.TargetValue, totalWetWeight.TargetUnitOfMeasure);
					number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
				}
			}
			return number;
		}

		/// <summary>
		/// Lint weight is turnout percent × wet weight / 100. Example: a turnout of 35 on 2000
		/// gives 700. With a null turnout the result is zero in the wet weight's unit rather than
		/// null.
		/// </summary>
		public INumber GetTotalLintWeight(INumber totalWetWeight)
		{
			INumber number = null;
			if (totalWetWeight != null)
			{
				number = new BaseNumber(0.0, totalWetWeight.TargetUnitOfMeasure);
				if (this.averageLint != null)
				{
					number = new BaseNumber(this.averageLint.SourceValue * totalWetWeight.TargetValue / 100.0, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
				}
			}
			return number;
		}

		/// <summary>
		/// Lint weight per unit of area, as turnout × wet / (100 × area). Example: 35 × 2000 / (100
		/// × 10) = 70.
		/// </summary>
		public INumber GetAverageLintWeight(INumber totalWetWeight, INumber areaWorked)
		{
			INumber number = null;
			if (this.averageLint != null && totalWetWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0)
			{
				// The 1 / 1 division only builds the weight-per-area unit; the next line sets the
				// value.
				number = new BaseNumber(1.0, totalWetWeight.TargetUnitOfMeasure) / new BaseNumber(1.0, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(this.averageLint.SourceValue * totalWetWeight.TargetValue / (100.0 * areaWorked.TargetValue), number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Lint weight as in GetTotalLintWeight, divided by the crop Weight. Example: 700 over 27.2
		/// gives about 25.7.
		/// </summary>
		public INumber GetTotalLintVolume(INumber totalWetWeight)
		{
			INumber number = null;
			if (totalWetWeight != null && this.averageLint != null)
			{
				INumber lint = new BaseNumber(0.0, totalWetWeight.TargetUnitOfMeasure);
				lint = new BaseNumber(this.averageLint.SourceValue * totalWetWeight.TargetValue / 100.0, lint.SourceUnitOfMeasure, lint.SourceUnitOfMeasure);
				number = new BaseNumber(lint.TargetValue, lint.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Lint volume as in GetTotalLintVolume, spread over the area; null when the area is
		/// missing or not above zero.
		/// </summary>
		public INumber GetAverageLintVolume(INumber totalWetWeight, INumber areaWorked)
		{
			INumber number = null;
			if (totalWetWeight != null && areaWorked != null && areaWorked.TargetValue > 0.0 && this.averageLint != null)
			{
				INumber lint = new BaseNumber(0.0, totalWetWeight.TargetUnitOfMeasure);
				lint = new BaseNumber(this.averageLint.SourceValue * totalWetWeight.TargetValue / 100.0, lint.SourceUnitOfMeasure, lint.SourceUnitOfMeasure);
				INumber volume = new BaseNumber(lint.TargetValue, lint.TargetUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
				number = new BaseNumber(volume.SourceValue, volume.SourceUnitOfMeasure) / new BaseNumber(areaWorked.TargetValue, areaWorked.TargetUnitOfMeasure);
				number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
			}
			return number;
		}

		/// <summary>
		/// Lint volume per hour of recording time: turnout × wet / 100, divided by the crop Weight,
		/// then by the hours.
		/// </summary>
		public INumber GetLintThroughput(INumber totalWetWeight)
		{
			INumber number = null;
			if (totalWetWeight != null && this.averageLint != null)
			{
				INumber hours = new BaseNumber(this.elapsedTime.SourceValue, UnitSystemManager.Instance.UnitOfMeasures["ms"], UnitSystemManager.Instance.UnitOfMeasures["hr"]);
				if (hours.TargetValue > 0.0)
				{
					INumber lint = new BaseNumber(this.averageLint.SourceValue * totalWetWeight.TargetValue / 100.0, totalWetWeight.TargetUnitOfMeasure);
					INumber volume = new BaseNumber(lint.SourceValue, lint.SourceUnitOfMeasure) / new BaseNumber(this.weight.SourceValue, this.weight.SourceUnitOfMeasure);
					number = new BaseNumber(volume.SourceValue, volume.SourceUnitOfMeasure) / new BaseNumber(hours.TargetValue, hours.TargetUnitOfMeasure);
					number = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure, number.SourceUnitOfMeasure);
				}
			}
			return number;
		}

		/// <summary>
		/// Runs getWeightDiagnostics for each block and operation, keeps only results that are
		/// positive in both source and target value, and merges them by GroupID as
		/// GetTotalAreaWorked does. The list is empty, not null, when nothing qualifies.
		/// </summary>
		public List<LogOperationValues> GetTotalMaterialAppliedBasedOnArea()
		{
			List<LogOperationValues> list = new List<LogOperationValues>();
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				foreach (ILogOperation logOperation in iLogBlock.ConfigBlock.TaskRegion.LogOperations)
				{
					INumber value = this.getWeightDiagnostics(iLogBlock, logOperation);
					if (value != null && value.SourceValue > 0.0 && value.TargetValue > 0.0)
					{
						bool flag = false;
						if (list.Count > 0)
						{
							foreach (LogOperationValues logOperationValues in list)
							{
								if (logOperationValues.LogOperationGroupId == logOperation.GroupID)
								{
									flag = true;
									logOperationValues.Value.AddInPlace(value);
									break;
								}
							}
						}
						if (!flag)
						{
							LogOperationValues item = new LogOperationValues(logOperation.Type.ToString(), logOperation.GroupID, value);
							list.Add(item);
						}
					}
				}
			}
			return list;
		}

		/// <summary>
		/// Sums, over every shape, operation and rated meter, the shape's seconds times any
		/// productivity-type rate. Example: a 30 second step at a rate of 2 adds 60. The sum keeps
		/// the rate's unit and is null when no meter matched.
		/// </summary>
		public INumber GetTotalMaterialAppliedBasedonTime()
		{
			INumber number = null;
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				ILogTaskRegion taskRegion = iLogBlock.ConfigBlock.TaskRegion;
				ILogTaskRegionSpatialShapeLayer spatialLayer = taskRegion.SpatialLayer;
				spatialLayer.ResetShapeCursor();
				while (spatialLayer.MoveToNextShape())
				{
					foreach (ILogOperation logOperation in taskRegion.LogOperations)
					{
						foreach (IMeter iMeter in logOperation.Meters)
						{
							INumber value2 = null;
							if (iMeter.HasRates)
							{
								INumber value = new BaseNumber(spatialLayer.DeltaTime.Value.SourceValue, spatialLayer.DeltaTime.Value.SourceUnitOfMeasure, UnitSystemManager.Instance.UnitOfMeasures["sec"]);
								INumber number2 = null;
								string domainID = string.Empty;
								if (iMeter.MeasuredElement != null && ((IEquipmentElement)iMeter.MeasuredElement).IsVRColumn)
								{
									// domainID is set even when the column has no value, but a
									// null number2 blocks the add.
									number2 = (((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value == null) ? null : ((ISpatialValueRepresentationNumber)((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value).Value;
									domainID = ((IEquipmentElement)iMeter.MeasuredElement).Representation.DomainID;
								}
								else if (iMeter.MeteredElement != null && iMeter.MeteredElement.IsVRColumn && iMeter.MeteredElement.VRSpatialColumn.Value != null)
								{
									number2 = ((ISpatialValueRepresentationNumber)iMeter.MeteredElement.VRSpatialColumn.Value).Value;
									domainID = iMeter.MeteredElement.Representation.DomainID;
								}
								if (number2 != null && (domainID == "vrBaleProductivity" || domainID == "vrSeedsProductivity" || domainID == "vrAreaProductivity" || domainID == "vrVolumeProductivity"))
								{
									value2 = new BaseNumber(value.TargetValue * number2.SourceValue, number2.SourceUnitOfMeasure);
								}
							}
							if (value2 != null)
							{
								number = ((number == null) ? value2 : number.Add(value2));
							}
						}
					}
				}
			}
			return number;
		}

		/// <summary>
		/// Collects every positive application or seed mass rate sample in walk order, across
		/// blocks, shapes, operations and meters.
		/// </summary>
		public INumber GetTotalMaterialAppliedBasedOnDelta()
		{
			INumber number = null;
			List<INumber> list = new List<INumber>();
			foreach (ILogBlock iLogBlock in this.logStream.LogBlocks)
			{
				ILogTaskRegion taskRegion = iLogBlock.ConfigBlock.TaskRegion;
				ILogTaskRegionSpatialShapeLayer spatialLayer = taskRegion.SpatialLayer;
				spatialLayer.ResetShapeCursor();
				while (spatialLayer.MoveToNextShape())
				{
					foreach (ILogOperation logOperation in taskRegion.LogOperations)
					{
						foreach (IMeter iMeter in logOperation.Meters)
						{
							if (iMeter.HasRates)
							{
								INumber number3 = null;
								string domainID = string.Empty;
								if (iMeter.MeasuredElement != null && ((IEquipmentElement)iMeter.MeasuredElement).IsVRColumn)
								{
									number3 = (((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value == null) ? null : ((ISpatialValueRepresentationNumber)((IEquipmentElement)iMeter.MeasuredElement).VRSpatialColumn.Value).Value;
									domainID = ((IEquipmentElement)iMeter.MeasuredElement).Representation.DomainID;
								}
								else if (iMeter.MeteredElement != null && iMeter.MeteredElement.IsVRColumn && iMeter.MeteredElement.VRSpatialColumn.Value != null)
								{
									number3 = ((ISpatialValueRepresentationNumber)iMeter.MeteredElement.VRSpatialColumn.Value).Value;
									domainID = iMeter.MeteredElement.Representation.DomainID;
								}
								if (number3 != null && number3.SourceValue > 0.0 && (domainID == "vrAppRateVolumeMeasured" || domainID == "vrAppRateVolumeMetered" || domainID == "vrAppRateMassMeasured" || domainID == "vrAppRateMassMetered" || domainID == "vrSeedRateMassMeasured" || domainID == "vrSeedRateMassMetered"))
								{
									list.Add(number3);
								}
							}
						}
					}
				}
			}
			// Adds up the differences between successive samples, which cancel down to the last
			// sample minus the first. Example: 5, 8 and 6 give (8 − 5) + (6 − 8) = 1 = 6 − 5. A
			// single sample gives zero, and no sample gives null.
			if (list.Count > 0)
			{
				number = new BaseNumber(0.0, list[0].SourceUnitOfMeasure);
				for (int i = 1; i < list.Count; i++)
				{
					number = number.Add(new BaseNumber(list[i].SourceValue - list[i - 1].SourceValue, list[i].SourceUnitOfMeasure));
				}
			}
			return number;
		}

		/// <summary>
		/// Total DeltaTime of the shapes that had a recording section, as summed at construction;
		/// null when no shape recorded.
		/// </summary>
		public INumber ElapsedTime
		{
			get
			{
				return this.elapsedTime;
			}
		}

		/// <summary>
		/// The stream that every walk reads; each walk resets a layer's shape cursor before moving
		/// it, so results do not depend on where an earlier walk stopped.
		/// </summary>
		private ILogStream logStream;

		/// <summary>
		/// Baseline moisture: the crop's standard payable moisture, or zero percent for the harvest
		/// type tested in the constructor; used by GetTotalDryWeight.
		/// </summary>
		private INumber averageMoisture = null;

		/// <summary>
		/// Weight samples, one per yield meter value per shape, appended in walk order and paired
		/// by index with the moisture, cut length and inoculant lists.
		/// </summary>
		private List<INumber> wtAccumulator = new List<INumber>();

		/// <summary>
		/// Inoculant dosing samples, appended in the same pass as the weights.
		/// </summary>
		private List<INumber> ioAccumulator = new List<INumber>();

		private List<INumber> moistureAccumulator = new List<INumber>();

		private List<INumber> locAccumulator = new List<INumber>();

		/// <summary>
		/// Tillage depth target samples, averaged on their own without pairing.
		/// </summary>
		private List<INumber> dialAccumulator = new List<INumber>();

		/// <summary>
		/// Null until the first recording shape; that shape's DeltaTime sets its unit.
		/// </summary>
		private INumber elapsedTime = null;

		/// <summary>
		/// Incremented once per shape during the sample pass.
		/// </summary>
		private int numLogBlocks = 0;

		/// <summary>
		/// Starts at zero percent, so the lint getters return zero rather than null until a
		/// measured sample supplies a turnout.
		/// </summary>
		private INumber averageLint = new BaseNumber(0.0, UnitSystemManager.Instance.UnitOfMeasures["prcnt"]);

		/// <summary>
		/// Selects the forage wet and dry weight masks when set.
		/// </summary>
		private bool weightEditedInDiagnostics = false;

		/// <summary>
		/// Maps result keys to unit DomainID strings; filled once by SetUnitPreference, and read by
		/// the getters through ToString.
		/// </summary>
		private Hashtable unitMasks = new Hashtable();

		/// <summary>
		/// Crop weight from the last block that has a crop; the divisor of the yield and lint
		/// volume getters.
		/// </summary>
		private INumber weight;
	}
}

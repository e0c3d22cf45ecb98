using System;
using System.Collections;
using System.Diagnostics;
using System.Globalization;
using RallaRia.EIC.Models;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.EIC.Models.GSx.Entities;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Settings.Data;
using RallaRia.EIC.SpatialTools;
using RallaRia.EIC.Tools;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.EIC.ModelsRemoter;
using RallaRia.EIC.ModelsImpl.Pages;
using RallaRia.Utilities;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	[Keyword("Machine")]
	[Keyword("machine")]
	public class MachineKeyword : GSDKeyword
	{
		private int m_MachineTypeId;
		private int m_MachineTag;

		public MachineKeyword()
		{
			KeywordName = "Machine";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			//Split the parameters based on a space.
			string[] tempStrArray = parameters.Split(new char[]{' '});

			//Take out spaces.
			ArrayList paramsList = Utility.ArrayTakeOutSpaces(tempStrArray);

			// The first field is the machine type id and the second the machine tag; fewer than
			// two fields throws when indexing.
			m_MachineTypeId = System.Convert.ToInt32(paramsList[0], CultureInfo.InvariantCulture.NumberFormat);
			m_MachineTag = System.Convert.ToInt32(paramsList[1], CultureInfo.InvariantCulture.NumberFormat);
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			//Label the machine type entity and the machine entity with their ID numbers.
			reader.MachineType.Tag = m_MachineTypeId;
			reader.Machine.Tag = m_MachineTag;

			//Checks for an assignment of the machine specified in the GSD file
			if (reader.RootModelObjects.Assign != null)
			{
				// No break is used, so when several Machine assignments share the tag, the last
				// one in the list sets the name.
				foreach (Assign assign in reader.RootModelObjects.Assign)
				{
					if (assign.Entity == AssignEntity.Machine && assign.ID == m_MachineTag)
					{
						//Get the name assigned to the machine and label the machine entitity.
						reader.Machine.Name = assign.Name;
					}
				}
			}

			//Checks for an assignment of the machine type specified in the GSD file
			if (reader.RootModelObjects.Assign != null)
			{
				foreach (Assign assign in reader.RootModelObjects.Assign)
				{
					// Unlike the machine match, the machine type match also requires a Tag
					// assignment type.
					if (assign.Entity == AssignEntity.MachineType && assign.Type == AssignType.Tag &&
						assign.ID == m_MachineTypeId)
					{
						//Get the name assigned to the machine type and label the machine type entitity.
						reader.MachineType.Name = assign.Name;
					}
				}
			}
		}
	}

	[Keyword("NoPoints")]
	[Keyword("nopoints")]
	public class NoPointsKeyword : GSDKeyword
	{
		public NoPointsKeyword()
		{
			KeywordName = "NoPoints";
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			//Disallows points from being added to the current section.
			reader.ActiveTaskRegion.NoPoints = true;
		}
	}

	[Keyword("operdelay")]
	[Keyword("OperDelay")]
	public class OperDelayKeyword : KeywordVariableNumberValue
	{
		private int m_RateCode;
		private UnitOfMeasure uomMilliseconds = UnitSystemManager.Instance.UnitOfMeasures["ms"];

		public OperDelayKeyword()
		{
			KeywordName = "OperDelay";
		}

		public override void Process(Parser parser, string parameters)
		{
			//Split the parameters based on a space.
			string[] tempStrArray = parameters.Split(new char[]{' '});

			//Take out spaces.
			ArrayList paramsList = Utility.ArrayTakeOutSpaces(tempStrArray);

			//Get the RateCode and delay from the parameters
			m_RateCode = System.Convert.ToInt32(paramsList[0], CultureInfo.InvariantCulture.NumberFormat);

			// The delay is parsed as an integer count of milliseconds before widening to double,
			// so a fractional value in the file fails to convert.
			Value = new VariableNumber(Representation, SourceUnitOfMeasure,
				(double)System.Convert.ToInt32(paramsList[1], CultureInfo.InvariantCulture.NumberFormat));
			
			// Parameters is set here because base.Process is not called in this override.
			this.Parameters = parameters.Trim();
		}

		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get
			{
				return uomMilliseconds;
			}
		}

		protected override VariableRepresentation Representation
		{
			get
			{
				return RepresentationInstanceList.vrLatency;
			}
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			// Once points have been assigned to the active region, TaskRegionManager runs before
			// the section rate is looked up, so the delay lands on the region it applies to.
			if (reader.PointsAssignedToTaskRegion)
			{
				reader.TaskRegionManager();
			}

			//Gets a referent to the section rate that is associated with the passed rate code.
			SectionRate sectionRate = reader.ActiveTaskRegion.GetSectionRate(m_RateCode);
			// GetSectionRate can return a rate whose RateId differs from the requested code; both
			// a null result and a mismatch stop the import.
			if (sectionRate == null || sectionRate.RateId != m_RateCode)
			{
				ExceptionManager.Throw(new ApplicationException(
					string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingSectionRateByRate, m_RateCode, KeywordName)));
			} 

			//Local variable 
			VariableNumber vn = Value;

			UnitOfMeasure uomDelay = UnitSystemManager.Instance.UnitOfMeasures["sec"];
			// Only a section rate owned by an Operation gets its delay converted to seconds and
			// possibly overridden; otherwise the parsed millisecond value is stored as is.
			var operationWithThisSectionRate = sectionRate.Parent as Operation;
			if (operationWithThisSectionRate != null)
			{
				#region User Specified Delay Overrides
				//Override the OperDelay keyword with the yield or moisture sensor delay.
				vn.TargetUnitOfMeasure = uomDelay;
				double delay = vn.TargetValue;
				// The override decision uses the domain of the operation's first section rate, not
				// necessarily the rate being stored.
				int domainTag = operationWithThisSectionRate.SectionRate[0].Representation.DomainTag;
				bool isForage = reader.IsForageFile(operationWithThisSectionRate);

				// Harvest uses the yield override and PreHarvest uses the moisture override; other
				// operation types keep the file's delay.
				if (operationWithThisSectionRate.OperType == OperType.Harvest)
				{
					//Checks for an override yield delay.
					if (reader.Parameters["OverrideYieldDelay"] != null &&
						GSxUtilities.ApplyOverrideDelay(reader.Crop.CropId, domainTag, isForage))
					{
						// The override value is taken as seconds, the same unit as the converted
						// file delay it replaces.
						delay = GSDKeyword.ConvertToDouble(reader.Parameters["OverrideYieldDelay"].Value);
					}
				}
				else if (operationWithThisSectionRate.OperType == OperType.PreHarvest)
				{
					//Checks for an override moisture delay
					if (reader.Parameters["OverrideMoistureDelay"] != null &&
						GSxUtilities.ApplyOverrideDelay(reader.Crop.CropId, domainTag, isForage))
					{
						delay = GSDKeyword.ConvertToDouble(reader.Parameters["OverrideMoistureDelay"].Value);
					}
				}
				#endregion

				// A new VariableNumber is built in seconds so a replaced delay and a converted
				// file delay end up in the same unit.
				vn = new VariableNumber(RepresentationInstanceList.vrLatency, uomDelay, delay);
			}

			sectionRate.Delay = vn;
		} // end Store()
	} // end OperDelayKeyword

	/// <summary>
	/// Store an operator tag.
	/// An integer value is stored for the identifier.
	/// </summary>
	[Keyword("OperName")]
	[Keyword("opername")]
	public class OperNameKeyword : KeywordIntValue
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public OperNameKeyword()
		{
			KeywordName = "OperName";
		}

		/// <summary>
		/// Add to the import data entity.
		/// </summary>
		/// <param name="reader"></param>
		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			// Each OperName replaces the region's operator with a fresh one, dropping any earlier
			// name.
			reader.ActiveTaskRegion.Operator = new Operator();
			reader.ActiveTaskRegion.Operator.Tag = Value;

			if (reader.RootModelObjects.Assign == null)
			{
				return;
			}

			foreach(Assign assign in reader.RootModelObjects.Assign)
			{
				if(assign.Entity == AssignEntity.Operator)
				{
					// The last matching Operator assignment in the list sets the name; without a
					// match the operator keeps only its tag.
					if(assign.ID == Value)
					{
						reader.ActiveTaskRegion.Operator.Name = assign.Name;
					}
				}
			}
		}
	}

	[Keyword("Pests")]
	[Keyword("pests")]
	public class PestsKeyword : GSDKeyword
	{
		private int m_operId;
		private int m_pestType;
		private int m_pestId;

		public PestsKeyword()
		{
			KeywordName = "Pests";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			//Split the parameters based on a space.
			string[] tempStrArray = parameters.Split(new char[]{' '});

			//Take out spaces.
			ArrayList paramsList = Utility.ArrayTakeOutSpaces(tempStrArray);

			// The fields are the operation id, pest type and pest id, in that order.
			m_operId = System.Convert.ToInt32(paramsList[0], CultureInfo.InvariantCulture.NumberFormat);
			m_pestType = System.Convert.ToInt32(paramsList[1], CultureInfo.InvariantCulture.NumberFormat);
			m_pestId = System.Convert.ToInt32(paramsList[2], CultureInfo.InvariantCulture.NumberFormat);
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			Pests pests = new Pests();
			pests.PestID = m_pestId;
			pests.PestType = m_pestType;

			// The operation must already exist in the active region, so its keyword has to come
			// earlier in the file.
			Operation operation = reader.ActiveTaskRegion.GetOperation(m_operId);
			if (operation == null)
			{
				ExceptionManager.Throw(new ApplicationException(
					string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, m_operId, KeywordName)));
			}

			operation.AddPests(pests);
		}
	}

	[Keyword("pointflag")]
	[Keyword("PointFlag")]
	public class PointFlagKeyword : KeywordIntValue
	{
		public PointFlagKeyword()
		{
			KeywordName = "PointFlag";
		}
		
		/// <summary>
		/// The counter is static, so flag ids keep rising across every PointFlag keyword and every
		/// file read in the process until FlagId is reset.
		/// </summary>
		private static int m_pointFlagId = 1;

		public static int FlagId 
		{
			get { return m_pointFlagId;}
			set	{ m_pointFlagId = value;}
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			//Get a triggered point.
			Flag pointFlag = reader.ProcSeason.AddFlag(
                m_pointFlagId, Value, ShapeType.Point, FeatureType.Undefined);
			// Incremented after AddFlag so each point flag gets the next unused id, starting from
			// 1.
			m_pointFlagId++;

			//Add a flag.
			reader.FlagLayerMap.AddPointFlagLayer(pointFlag);
		}

	} //end class PointFlagKeyword

	[Keyword("procseason")]
	[Keyword("ProcSeason")]
	public class ProcSeasonKeyword : KeywordDateValue
	{
		public ProcSeasonKeyword()
		{
			KeywordName = "ProcSeason";
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(
					new ArgumentNullException("reader"));
			}

			//Store the name of the processing season.
			reader.ProcSeason.Value = Value;

		} //end Store(GSDReader)

	} //end ProcSeasonKeyword

	[Keyword("product")]
	[Keyword("Product")]
	public class ProductKeyword : GSDKeyword
	{
		private int m_productId;
		private int m_opId;

		public ProductKeyword()
		{
			KeywordName = "Product";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process(parser, parameters);

			//Split the parameters based on a space.
			string[] tempStrArray = parameters.Split(new char[]{' '});

			//Take out spaces.
			ArrayList paramsList = Utility.ArrayTakeOutSpaces(tempStrArray);

			// The first field is the operation id and the second the product id.
			m_opId = System.Convert.ToInt32(paramsList[0], CultureInfo.InvariantCulture.NumberFormat);
			m_productId = System.Convert.ToInt32(paramsList[1], CultureInfo.InvariantCulture.NumberFormat);
		}

		public override void Store(GSDReader reader)
		{
            if (reader == null)
            {
                ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

			Operation operation = reader.ActiveTaskRegion.GetOperation(m_opId);
			if (operation == null)
			{
				ExceptionManager.Throw(new ApplicationException(
					String.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingOperation, m_opId, KeywordName)));
			}

			// Check to see if the Product has already been assigned to an operation. 
			if (reader.PointsAssignedToTaskRegion)
			{
				reader.TaskRegionManager();
			}

			// Re-fetch after TaskRegionManager, which can change ActiveTaskRegion; the operation
			// found above may belong to the previous region.
			operation = reader.ActiveTaskRegion.GetOperation(m_opId);

			if (operation.Product == null)
			{
				operation.Product = new Product(m_productId);
			}
			else
			{
				//The product id has already been allocated.  Copy the productId into the operation product for relink.
				operation.Product.ProductId = m_productId;
			}

			if (reader.RootModelObjects.Assign != null)
			{
				foreach (Assign assign in reader.RootModelObjects.Assign)
				{
					// Matched against the product id just set, so the lookup always uses
					// m_productId.
					if (assign.Entity == AssignEntity.Product && assign.ID == operation.Product.ProductId)
					{
						operation.Product.ProductName = assign.Name;
					}
				}
			}

			//Label the products of all other harvest operations with this product id.
			if (operation.OperType == OperType.PreHarvest || operation.OperType == OperType.Harvest)
			{
				int operations = reader.ActiveTaskRegion.Operation.Count;
				for (int i = 0; i < operations; i++)
				{
					Operation spreadOperation = reader.ActiveTaskRegion.Operation[i];

					if (spreadOperation.OperId != m_opId &&
						(spreadOperation.OperType == OperType.PreHarvest || spreadOperation.OperType == OperType.Harvest))
					{
						if (spreadOperation.Product == null)
						{
							spreadOperation.Product = new Product(m_productId);
						}
						else
						{
							spreadOperation.Product.ProductId = m_productId;
						}
					}
				}
			}
		}
	} 
}

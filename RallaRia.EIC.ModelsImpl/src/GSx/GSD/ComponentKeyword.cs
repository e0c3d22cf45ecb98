/*
 * Parses a Component line that describes one ingredient of a tank mix, and in Store attaches it to
 * the tank mix with the same product id among the active task region's operations. Process
 * validates the category and both unit codes and keeps the codes as raw integers. Store turns each
 * unit code into a UnitOfMeasure, trying RateUnit before TargetUnit. When no operation carries a
 * matching tank mix, Store ends with a MissingTankMix message.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.UnitSystem;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for ComponentKeyword.
	/// </summary>
	[Keyword("Component")]
    [Keyword("component")]
    public class ComponentKeyword : GSDKeyword
	{
		private int					m_tankMixNumber;
		private ProductCategory		m_productCategory;
		private int					m_productID;
		private int					m_amountDecimalPlaces;
		private double				m_amount;
		/// <summary>
		/// Holds either a RateUnit or a TargetUnit code; Store decides again which enum the code
		/// belongs to.
		/// </summary>
		private int					m_unit;
		private int					m_targetUnit;

		public ComponentKeyword()
		{
			KeywordName = "Component";
		}


		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);

		    string[] paramNames = parameters.Split(' ');

		    ArrayList operationParams;
		    operationParams = Utility.ArrayTakeOutSpaces(paramNames);

            // The category is checked as a number before any field is set, and Enum.Parse below
            // then accepts the same numeric string. The token order is tank mix number, category,
            // product id, decimal places, amount, unit, target unit.
            if (!Enum.IsDefined(typeof(ProductCategory), Convert.ToInt32(operationParams[1], NumberFormatInfo.InvariantInfo)))
            {
                ExceptionManager.Throw(new System.ArgumentException(string.Format(ModelsImpl.UnexpectedProductCategoryValue, KeywordName, operationParams[1])));
            }
            m_tankMixNumber = Convert.ToInt32(operationParams[0], NumberFormatInfo.InvariantInfo);
		    m_productCategory = (ProductCategory) Enum.Parse(typeof (ProductCategory),operationParams[1].ToString(), true);
 		    m_productID = Convert.ToInt32(operationParams[2], NumberFormatInfo.InvariantInfo);
		    m_amountDecimalPlaces = Convert.ToInt32(operationParams[3], NumberFormatInfo.InvariantInfo);
		    m_amount = GSDKeyword.ConvertToDouble(operationParams[4]);
		    m_unit = Convert.ToInt32(operationParams[5], NumberFormatInfo.InvariantInfo);

		    // A unit passes if either enum defines it. For example, a code defined only in
		    // TargetUnit is accepted here and is mapped through TargetUnitOfMeasureFromTargetUnit
		    // in Store.
		    if (!Enum.IsDefined(typeof (RateUnit), m_unit) && !Enum.IsDefined(typeof (TargetUnit), m_unit))
		    {
		        ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedRateUnitValue, KeywordName, operationParams[5])));
		    }

		    m_targetUnit = Convert.ToInt32(operationParams[6], NumberFormatInfo.InvariantInfo);

		    if (!Enum.IsDefined(typeof (RateUnit), m_targetUnit) && !Enum.IsDefined(typeof (TargetUnit), m_targetUnit))
		    {
		        ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedTargetUnitValue, KeywordName, operationParams[6])));
		    }
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			UnitOfMeasure u;
			UnitOfMeasure v;

			// A code that both enums define is treated as a RateUnit.
			if (Enum.IsDefined(typeof (RateUnit), m_unit))
			{
				u = GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit) m_unit);
			}
			else
			{
				u = GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit) m_unit);
			}

			if (Enum.IsDefined(typeof (RateUnit), m_targetUnit))
			{
				v = GSxUtilities.SourceUnitOfMeasureFromRateUnit((RateUnit) m_targetUnit);
			}
			else
			{
				v = GSxUtilities.TargetUnitOfMeasureFromTargetUnit((TargetUnit) m_targetUnit);
			}

		    bool found = false;

			// Only the first operation whose product is a TankMix with a ProductId equal to
			// m_tankMixNumber is updated; break stops the search.
			foreach (Operation op in reader.ActiveTaskRegion.Operation)
			{
			    if (op.Product is TankMix)
			    {
			        if (op.Product.ProductId == m_tankMixNumber)
			        {
			            var tankMix = (TankMix) op.Product;
                        found = true;
			            // This component is built only to be passed to RemoveComponent before the
			            // parsed component is added. Which existing entry it removes depends on
			            // how RemoveComponent matches components.
			            var tankMixComponent = new TankMixComponent(op.Product.ProductId, u, 0d, v, (ProductCategory) 2, 1, -999);
			            tankMix.RemoveComponent(tankMixComponent);
			            tankMix.AddComponent(new TankMixComponent(m_tankMixNumber, u,  m_amount,  v,  m_productCategory,  m_productID, m_amountDecimalPlaces));

                        break;
			        }
			    }
			}

			if (!found)
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingTankMix , m_tankMixNumber,  KeywordName)));
            }
		}
	}
}

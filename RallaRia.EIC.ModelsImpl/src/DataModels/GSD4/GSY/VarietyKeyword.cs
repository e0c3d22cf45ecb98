/*
 * Applies the variety number as the product id of both the flow and moisture operations. It first
 * starts a new task region when points already belong to the current one and either operation's
 * product is missing or has another id.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.UnitSystem;
using System.Globalization;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("variety")]
	[Keyword("Variety")]
	public class VarietyKeyword : KeywordIntValue
	{
		public VarietyKeyword()
			: base()
		{
			KeywordName = "Variety";
		}

		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			if (reader.PointsAssignedToTaskRegion)
			{
				// Must make a new TR
				// But only if variety is different

				if (reader.FlowOperation.Product == null
					|| reader.FlowOperation.Product.ProductId != this.Value
					|| reader.MoistureOperation.Product == null
					|| reader.MoistureOperation.Product.ProductId != this.Value)
				{
					reader.CloneTaskRegion();
				}
			}

			// A negative variety also names both products by its magnitude, so -12 gives the name
			// "12" and the id -12.
			if (Value < 0)
			{
				reader.FlowOperation.Product.ProductName = Math.Abs(Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
				reader.MoistureOperation.Product.ProductName = Math.Abs(Value).ToString(System.Globalization.CultureInfo.CurrentCulture);
			}
			reader.FlowOperation.Product.ProductId = Value;
			reader.MoistureOperation.Product.ProductId = Value;
		}
	}
}

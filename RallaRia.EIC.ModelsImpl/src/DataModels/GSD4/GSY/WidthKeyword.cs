/*
 * Reads the equipment width as a variable number with source unit "in" and domain
 * "vrEquipmentWidth", then sets it on the active task region.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("Width")]
	[Keyword("width")]
	public class WidthKeyword : KeywordVariableNumberValue
	{
		private UnitOfMeasure _uomIn = UnitSystemManager.Instance.UnitOfMeasures["in"];

		public WidthKeyword()
			: base()
		{
			KeywordName = "Width";
		}

		protected override UnitOfMeasure SourceUnitOfMeasure
		{
			get { return _uomIn; }
		}

		protected override String RepresentationDomainId
		{
			get { return "vrEquipmentWidth"; }
		}

		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Once points are assigned, a missing width or one that is unequal by
			// GSYKeyword.AreEqual first clones the task region; the new width then goes on the
			// active one.
			if (reader.PointsAssignedToTaskRegion)
			{
				if (reader.ActiveTaskRegion.Width == null
					|| !GSYKeyword.AreEqual(
						reader.ActiveTaskRegion.Width, this.Value))
				{
					reader.CloneTaskRegion();
				}
			}

			reader.ActiveTaskRegion.Width = Value;
		}
	}
}

/*
 * Turns the status keyword's parameter into a recording status value during Process, then applies
 * that value to both the moisture and flow operations in Store. Process must run before Store,
 * since only Process sets _status.
 */
using System;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSY
{
	[Keyword("status")]
	[Keyword("Status")]
	public class StatusKeyword : GSYKeyword
	{
		private DefinedTypeValue _status;

		public override void Process(Parser parser, String parameters)
		{
			base.Process(parser, parameters);

			DefinedRepresentation recordingStatusRepresentation =
				(DefinedRepresentation)RepresentationManager.Instance.Representations["dtRecordingStatus"];

			// Only the exact text "+0", compared case-insensitively with invariant culture,
			// selects On; any other text, including null or "0", selects Off.
			String id = String.Compare(parameters, "+0", true, System.Globalization.CultureInfo.InvariantCulture) == 0
				? "dtiRecordingStatusOn"
				: "dtiRecordingStatusOff";

			EnumerationMember recordingStatusMember =
				recordingStatusRepresentation.EnumerationMembers[id];

			_status = new DefinedTypeValue(recordingStatusRepresentation, recordingStatusMember);
		}

		public override void Store(GSYReader reader)
		{
			if (reader == null)
			{
				throw new ArgumentNullException("reader");
			}

			// Both operations receive the same DefinedTypeValue instance.
			reader.InfrequentlyChangingDataMap.
				SetOperationStatus(reader.MoistureOperation, _status);

			reader.InfrequentlyChangingDataMap.
				SetOperationStatus(reader.FlowOperation, _status);
		}
	}
}

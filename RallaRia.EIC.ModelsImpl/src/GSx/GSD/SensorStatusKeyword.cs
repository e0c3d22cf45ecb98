/*
 * Handles the SensorStatus keyword, whose parameters are a section rate ID and a status word.
 * Process splits them and turns the word into a value of the dtSensorStatus defined type. Store
 * looks up the section rate with that ID in the active task region and records the status for it
 * in the reader's infrequently changing data map.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.Exceptions;
using RallaRia.RepresentationReference;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for SensorStatusKeyword.
	/// </summary>
	[Keyword("SensorStatus")]
	[Keyword("sensorstatus")]
	public class SensorStatusKeyword : GSDKeyword
	{
		#region constructor

		public SensorStatusKeyword()
		{
			KeywordName = "SensorStatus";
		}

		#endregion

		#region members

		DefinedTypeValue	m_DefinedTypeValue;

		/// <summary>
		/// Parsed with the invariant culture, so "12" reads as 12 whatever the user's locale.
		/// </summary>
		int				m_SectionRateID;

		#endregion

		#region methods

		public override void Process( Parser parser, string parameters )
		{
			base.Process( parser, parameters );
			//break up the parameters
			string[] parms = parameters.Split( ' ' );
			// The list is indexed with the ID at entry 0 and the status word at entry 1.
			ArrayList paramsForParsing = Utility.ArrayTakeOutSpaces(parms);

			m_SectionRateID = Convert.ToInt32(paramsForParsing[0], CultureInfo.InvariantCulture.NumberFormat);

			DefinedRepresentation dt = RepresentationManager.Instance.Representations["dtSensorStatus"] as DefinedRepresentation;

			//parse the defined type
			string enumeration;
			// Only "fail", in any letter case, gives dtiFail; any other word, such as "on" or
			// "ok", gives dtiSensorOn.
			if (string.Compare(paramsForParsing[1].ToString(), "fail", true, CultureInfo.InvariantCulture) == 0)
			{
				enumeration = "dtiFail";
			}
			else
			{
				enumeration = "dtiSensorOn";
			}

			EnumerationMember dteValue = dt.EnumerationMembers[enumeration];
			m_DefinedTypeValue = new DefinedTypeValue(dt, dteValue);
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new ArgumentNullException("reader"));
			}
			
			// The ID must match a section rate already defined in the active task region; an
			// unknown ID is reported with the MissingSectionRateByRate message.
			SectionRate sectionRate = reader.ActiveTaskRegion.GetSectionRate(m_SectionRateID);

			//if the define section keyword does not have a section id
			//	then we would throw an exception here.
			if (sectionRate == null)
			{
				ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingSectionRateByRate, m_SectionRateID, KeywordName)));
			}

			reader.InfrequentlyChangingDataMap.SetSectionRateSensorStatus(sectionRate, m_DefinedTypeValue);
			return;
		}

		#endregion
	}
}

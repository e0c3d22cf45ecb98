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
	/// Summary description for SectionKeyword.
	/// </summary>
	[Keyword("Section")]
	[Keyword("section")]
	public class SectionKeyword : GSDKeyword
	{
		#region constructor

		public SectionKeyword()
		{
			KeywordName = "Section";
		}

		#endregion

		#region members

		int	m_SectionID;

		DefinedTypeValue m_DefinedTypeValue;

		#endregion

		#region methods

		public override void Process( Parser parser, string parameters )
		{
			base.Process( parser, parameters );
			//break up the parameters
			string[] parms = parameters.Split( ' ' );
			ArrayList paramsForParsing = Utility.ArrayTakeOutSpaces(parms);

			// Expects "sectionId on|off"; a missing status token throws.
			m_SectionID = Convert.ToInt32(paramsForParsing[0], CultureInfo.InvariantCulture.NumberFormat);

			DefinedRepresentation dt = RepresentationManager.Instance.Representations["dtRecordingStatus"] as DefinedRepresentation;

			//parse the defined type
			string enumeration;
			// Only "on", in any case, means recording; every other word counts as off.
			if (string.Compare(paramsForParsing[1].ToString(), "on", true, CultureInfo.InvariantCulture) == 0)
			{
				enumeration = "dtiRecordingStatusOn";
			}
			else
			{
				enumeration = "dtiRecordingStatusOff";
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
				
			// Section 0 addresses every section of the active task region at once.
			if (m_SectionID == 0)
			{
				//We do nothing with it, but capabilities does and is the only keyword
				//	that goes against the "implicit section" of the GSD import
			}
			else
			{
				// Sections are expected to be defined before this line; an unknown id throws
				// MissingSection.
				Section section = reader.ActiveTaskRegion.GetSection(m_SectionID);

				//if the define section keyword does not have a section id
				//	then we would throw an exception here.
				if (section == null)
				{
					ExceptionManager.Throw(new ApplicationException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.MissingSection, m_SectionID, KeywordName)));
				}

				reader.InfrequentlyChangingDataMap.SetSectionStatus(section, m_DefinedTypeValue);
				// Return so the global loop below never runs for a single section.
				return;
			}

			//global
			foreach (Section section in reader.ActiveTaskRegion.Section)
			{
				reader.InfrequentlyChangingDataMap.SetSectionStatus(section,m_DefinedTypeValue);
			}
		}

		#endregion
	}
}

/*
 * Parses a Conditions line of five numbers (source code, stage of growth, soil moisture, tillage
 * type and application method), and in Store writes them to the reader's
 * InfrequentlyChangingDataMap. Soil moisture and application method are translated into members of
 * named defined representations from RepresentationManager; tillage and growth stage are passed
 * through unchanged. Store writes nothing when the source code is neither zero nor the reader's
 * crop id.
 */
using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;
using RallaRia.Exceptions;

namespace RallaRia.EIC.ModelsImpl.GSx.GSD
{
	/// <summary>
	/// Summary description for ConditionsKeyword.
	/// </summary>
	[Keyword("Conditions")]
    [Keyword("conditions")]	
    public class ConditionsKeyword : GSDKeyword
	{
		private int						m_sourceCode;
		private int						m_stageOfGrowth;
		private SoilMoisture			m_soilMoisture;
		private TillageType				m_tillageMethod;
		private ApplicationMethod		m_applicationMethod;

		public ConditionsKeyword()	: base()
		{
			KeywordName = "Conditions";
		}

		public override void Process(Parser parser, string parameters)
		{
			base.Process (parser, parameters);

			char[] dels = new char[1];
			dels[0] = ' ';
			string[] paramNames = parameters.Split(dels);

			ArrayList operationParams;
			operationParams = Utility.ArrayTakeOutSpaces(paramNames);

		    // All three enum codes are validated before any field is assigned, so Enum.Parse below
		    // receives only values the enums define.
		    if (!Enum.IsDefined(typeof (SoilMoisture), Convert.ToInt32(operationParams[2], NumberFormatInfo.InvariantInfo)))
		    {
		        ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedSoilMoistureValue, KeywordName, operationParams[2])));
		    }

		    if (!Enum.IsDefined(typeof (TillageType), Convert.ToInt32(operationParams[3], NumberFormatInfo.InvariantInfo)))
		    {
		        ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedTillageTypeValue, KeywordName, operationParams[3])));
		    }

		    if (!Enum.IsDefined(typeof (ApplicationMethod), Convert.ToInt32(operationParams[4], NumberFormatInfo.InvariantInfo)))
		    {
		        ExceptionManager.Throw(new System.ArgumentException(string.Format(CultureInfo.CurrentCulture, ModelsImpl.UnexpectedApplicationMethodValue, KeywordName, operationParams[4])));
		    }

            // Source code and stage of growth are not range-checked; any integer is kept.
            m_sourceCode = Convert.ToInt32(operationParams[0], NumberFormatInfo.InvariantInfo);
		    m_stageOfGrowth = Convert.ToInt32(operationParams[1], NumberFormatInfo.InvariantInfo);
		    m_soilMoisture = (SoilMoisture) Enum.Parse(typeof (SoilMoisture),operationParams[2].ToString(), true);
		    m_tillageMethod = (TillageType) Enum.Parse(typeof (TillageType), operationParams[3].ToString(), true);
		    m_applicationMethod = (ApplicationMethod) Enum.Parse(typeof (ApplicationMethod),operationParams[4].ToString(), true);
		}

		public override void Store(GSDReader reader)
		{
			if (reader == null)
			{
				ExceptionManager.Throw(new System.ArgumentNullException("reader"));
			}

			// Store non-crop specific data
			if (m_sourceCode == 0 || m_sourceCode == reader.Crop.CropId)
			{
				// Source code 0 is stored for every crop; any other value must equal
				// reader.Crop.CropId. For example, source 3 with crop id 5 stores nothing.
				DefinedRepresentation amR = RepresentationManager.Instance.Representations["dtSeedingApplicationMethod"] as DefinedRepresentation;
				EnumerationMember amEM = null;
				// GROUND_DROP and ROW both map to dtiInGround; any other ApplicationMethod leaves
				// amEM null.
				switch(m_applicationMethod)
				{
					case ApplicationMethod.BROADCAST_SEEDING:
						amEM = amR.EnumerationMembers["dtiBroadcastSeeding"];
						break;

					case ApplicationMethod.GROUND_DROP:
						amEM = amR.EnumerationMembers["dtiInGround"];
						break;

					case ApplicationMethod.ROW:
						amEM = amR.EnumerationMembers["dtiInGround"];
						break;
				}
		
				// A null member yields a DefinedTypeValue that holds only the representation, so
				// an unmapped method is still stored rather than skipped.
				reader.InfrequentlyChangingDataMap.SetApplicationMethod(amEM == null ? new DefinedTypeValue(amR) : new DefinedTypeValue(amR, amEM));

                reader.InfrequentlyChangingDataMap.SetTillageType(m_tillageMethod);
                reader.InfrequentlyChangingDataMap.SetStageGrowth(m_stageOfGrowth);

				// SoilMoisture:
				DefinedRepresentation smR = RepresentationManager.Instance.Representations["dtSoilMoisture"] as DefinedRepresentation;
				EnumerationMember smEM = null;
				// Each of the five listed moisture values maps to its own member; any other
				// SoilMoisture value leaves smEM null and is stored as a value without a member.
				switch(m_soilMoisture)
				{
					case SoilMoisture.DRY:
						smEM = smR.EnumerationMembers["dtiDry"];
						break;

					case SoilMoisture.WET:
						smEM = smR.EnumerationMembers["dtiWet"];
						break;

					case SoilMoisture.CLODDY:
						smEM = smR.EnumerationMembers["dtiCloddy"];
						break;

					case SoilMoisture.MUDDY:
						smEM = smR.EnumerationMembers["dtiMuddy"];
						break;

					case SoilMoisture.FROZEN:
						smEM = smR.EnumerationMembers["dtiFrozen"];
						break;
				}
		
				reader.InfrequentlyChangingDataMap.SetSoilMoisture(smEM == null ? new DefinedTypeValue(smR) : new DefinedTypeValue(smR, smEM));
			}
		}
	}
}

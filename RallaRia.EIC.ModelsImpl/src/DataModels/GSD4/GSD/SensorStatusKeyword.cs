using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>SensorStatus</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("sensorstatus"), RallaRia.EIC.Models.GSx.FileParser.Keyword("SensorStatus")]
    public class SensorStatusKeyword : GSDKeyword
    {
        DefinedTypeValue _sensorStatus = null;
        int _rateID = 0;

        /// <summary>
        /// Initializes a new instance of the <see cref="SensorStatusKeyword"/> class.
        /// </summary>
        public SensorStatusKeyword()
        {
            KeywordName = "SensorStatus";
        }

        #region IGSDKeyword Members

        /// <summary>
        /// Processes the keyword text.
        /// </summary>
        /// <param name="parser">The <see cref="Parser"/> that is calling this method.</param>
        /// <param name="parameters">The keyword value.</param>
        public override void Process(Parser parser, string parameters)
        {
            base.Process(parser, parameters);

            string[] inParam = (parameters).Split(' ');
            ArrayList paramList = Utility.ArrayTakeOutSpaces(inParam);

            // The first token is the section rate ID, which Store uses to find the matching
            // SectionRate.
            _rateID = Convert.ToInt32(paramList[0], CultureInfo.InvariantCulture.NumberFormat); 

            DefinedRepresentation sensorStatus = (RepresentationManager.Instance.Representations["dtSensorStatus"]) as DefinedRepresentation;
            // The comparison ignores case, and any word other than "fail" maps to sensor on. For
            // example, "FAIL" gives dtiFail, while "off" or "ok" give dtiSensorOn.
            string sensorMember = ((string.Compare(paramList[1].ToString(), "fail", true, CultureInfo.InvariantCulture) == 0)
                ? "dtiFail" : "dtiSensorOn");
            EnumerationMember member = sensorStatus.EnumerationMembers[sensorMember];

            _sensorStatus = new DefinedTypeValue(sensorStatus, member);
        }

        /// <summary>
        /// Stores the parsed keyword information for the specified GSD <paramref name="reader"/>.
        /// </summary>
        /// <param name="reader">The <see cref="GSDReader"/> for which this keyword is being parsed.</param>
        /// <exception cref="ArgumentNullException">The argument is null.</exception>
        public override void Store(GSDReader reader)
        {
            if (null == reader)
            {
                throw new ArgumentNullException("reader");
            }
            SectionRate determineSectionRate;

            // The rate must already be defined in the active task region when this keyword is
            // stored; otherwise an ApplicationException stops the import.
            determineSectionRate = reader.ActiveTaskRegion.GetSectionRate(_rateID);  
                                
            if (null == determineSectionRate)
            {
                throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingSectionRateByRate,
                    _rateID, KeywordName));
            }

            // Sensor status is kept in the infrequently changing data map for each section rate,
            // not on the SectionRate object itself.
            reader.InfrequentlyChangingDataMap.SetSectionRateSensorStatus(determineSectionRate, _sensorStatus);
        }
        #endregion
    }
}

using System;
using System.Collections;
using System.Globalization;
using RallaRia.EIC.Models.GSx.Enums;
using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Import;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.GSD4.GSD
{
    /// <summary>
    /// Represents the <c>Status</c> keyword within a GSD <c>Task</c>.
    /// </summary>
    [RallaRia.EIC.Models.GSx.FileParser.Keyword("status"), RallaRia.EIC.Models.GSx.FileParser.Keyword("Status")]
    public class StatusKeyword : GSDKeyword
    {
        DefinedTypeValue _status = null;
        int _operationID = 0;
        /// <summary>
        /// Initializes a new instance of the <see cref="StatusKeyword"/> class.
        /// </summary>
        public StatusKeyword()
        {
            KeywordName = "Status";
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
            // Index of the on/off token, which becomes 1 when an operation ID comes first.
            int i = 0;

            // With two tokens the line reads "<operationID> <on|off>"; with one token it is just
            // the status, and _operationID stays 0.
            if (2 == paramList.Count)
            {
                _operationID = Convert.ToInt32(paramList[i++], CultureInfo.InvariantCulture.NumberFormat);
            }

            DefinedRepresentation recordingStatus = (RepresentationManager.Instance.Representations["dtRecordingStatus"]) as DefinedRepresentation;
            // The comparison ignores case, and anything other than "on" counts as off. For
            // example, "ON" is on, while "1" or "paused" are off.
            string statusMember = (string.Compare(paramList[i].ToString(), "on", true, CultureInfo.InvariantCulture) == 0) 
                ? "dtiRecordingStatusOn" : "dtiRecordingStatusOff";
            EnumerationMember member = recordingStatus.EnumerationMembers[statusMember];

            _status = new DefinedTypeValue(recordingStatus, member);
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

            // Operation ID 0 means no operation was named, so the status applies to every
            // operation in the active task region.
            bool attachToOperation = (_operationID != 0);
            Operation operation;

            if (!attachToOperation)
            {
                // If the region has no operations yet, this loop does nothing and the status is
                // not recorded.
                foreach (Operation engOperation in reader.ActiveTaskRegion.Operation)
                {
                    reader.InfrequentlyChangingDataMap.SetOperationStatus(engOperation, _status);
                }
            }
            else
            {
                // A named operation must already exist in the region; if it does not, an
                // ApplicationException is thrown.
                operation = reader.ActiveTaskRegion.GetOperation(_operationID);
                if (operation == null)
                {
                    throw new System.ApplicationException(string.Format(CultureInfo.CurrentCulture, Strings.MissingOperation,
                        _operationID, KeywordName));
                }

                reader.InfrequentlyChangingDataMap.SetOperationStatus(operation, _status);
            }
        }
        #endregion
    }
}

using System;
using System.Globalization;
using Models = RallaRia.EIC.Models ;
using ModelsGSx = RallaRia.EIC.Models.GSx ;

using RallaRia.EIC.Models.GSx.FileParser;
using RallaRia.EIC.Models.GSx.Common;
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.ModelsImpl.GSx.GSY 
{
    /// <summary>
    /// This class represents a lowest level keyword syntax
    /// Keys: "Status", "status"
    /// </summary>
    [KeywordAttribute("Status")]
    [KeywordAttribute("status")]
    public class StatusKeyword : GSYKeyword
    {
        #region Public Methods
        /// <summary>
        /// Examine the provided parameters and set the value.
        /// </summary>
        /// <param name="parser">
        /// The parser provides the methods used to invoke the keyword.
        /// </param>
        /// <param name="parameters">
        /// The parameters from the caller.
        /// </param>
        public override void Process (Parser parser, string parameters)
        {
            // The base call must run before the value is derived.
            base.Process (parser, parameters);

            DefinedRepresentation dr =
                (DefinedRepresentation) RepresentationManager.Instance.Representations["dtRecordingStatus"];

            // Only "+0", compared without case, means On; every other text, including empty, means
            // Off.
            string enumMemberId =
                   String.Compare (parameters, "+0", true, CultureInfo.InvariantCulture) == 0 ?
                   "dtiRecordingStatusOn" : "dtiRecordingStatusOff";

            // The indexer is relied on to find both member ids in dtRecordingStatus.
            EnumerationMember enumMem = dr.EnumerationMembers[enumMemberId];

            // Kept until Store; Store before Process passes null.
            value = new DefinedTypeValue (dr, enumMem);   
        }
        
        /// <summary>
        /// Store the value into a associated class and property.
        /// </summary>
        /// <param name="reader">
        /// The readr is the instance that has the methods that can be invoked
        /// </param>    
        public override void Store(GSYReader reader)
        {
            if (reader == null)
            {
                Exceptions.ExceptionManager.Throw(new ArgumentNullException("reader"));
            }

            // The same status is applied to both the moisture and the flow operation.
            reader.InfrequentlyChangingDataMap.SetOperationStatus(reader.MoistureOperation, value);
            reader.InfrequentlyChangingDataMap.SetOperationStatus(reader.FlowOperation, value);
        }
        #endregion

        #region Private Data
        DefinedTypeValue value;
        #endregion       
    }
}

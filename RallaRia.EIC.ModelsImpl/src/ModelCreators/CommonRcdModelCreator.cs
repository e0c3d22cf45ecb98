/*
 * Sets up a ModelCreator whose minimum and maximum major and minor version bounds all come from
 * the current display's global version, and which refuses to create look-ahead times.
 */
using RallaRia.EIC.Models.RCD;
using RallaRia.EIC.Models.RCD.Enums;
using RallaRia.EIC.Models.RCD.Setup;
using System;

using RallaRia.EIC.Models;
using OperationType = RallaRia.EIC.Models.RCD.Enums.OperationType;

namespace RallaRia.EIC.ModelsImpl.ModelCreators
{
    public class CommonRcdModelCreator : ModelCreator
    {
        public CommonRcdModelCreator(String cardPath, DisplayInfo displayInfo, Guid hostId, Guid appId, bool throwLicensingErrors, bool doCaching)
            : base(cardPath, displayInfo, hostId, appId, throwLicensingErrors, doCaching) { }

        /// <summary>
        /// Minimum and maximum return the same value, so the bounds collapse to one major.minor: a
        /// global version of 3.1 gives major 3..3 and minor 1..1.
        /// </summary>
        protected override Int32 MinMajor
        {
            get { return CurrentDisplayInfo.GlobalVersion.Major; }
        }

        protected override Int32 MaxMajor
        {
            get { return CurrentDisplayInfo.GlobalVersion.Major; }
        }

        protected override Int32 MinMinor
        {
            get { return CurrentDisplayInfo.GlobalVersion.Minor; }
        }

        protected override Int32 MaxMinor
        {
            get { return CurrentDisplayInfo.GlobalVersion.Minor; }
        }

        /// <summary>
        /// Throws NotSupportedException for any arguments, so callers cannot get look-ahead times
        /// from this creator.
        /// </summary>
        public override ILookAheadTimes CreateLookAheadTimes(Double onTime, Double offTime, OperationType operationType) 
        { 
            throw new NotSupportedException(); 
        }
    }
}

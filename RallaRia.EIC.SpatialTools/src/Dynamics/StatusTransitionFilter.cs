using System;

using RallaRia.RepresentationSystem;
using RallaRia.RepresentationReference;

namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// Status flicker reduction on one recording status. A row released less than the off delay
    /// before the status turns off, or less than the on delay after it turns on, is set to
    /// recording off, so the harvest filters treat it as not recorded.
    /// </summary>
    public class StatusTransitionFilter : IDataExitFilter
    {
        #region Private Members
        /// <summary>
        /// Slack in milliseconds, used as in MultiSectionTransitionFilter: it widens the off window
        /// and shortens the on window.
        /// </summary>
        private const int TransitionTimeTolerance = 100;

        public static readonly EnumerationMember DtiRecordingStatusOff = DefinedTypeEnumerationInstanceList.dtiRecordingStatusOff;

        private DataValue _dvStatus;
        private int _offTransitionDelay = 2000;
        /// <summary>
        /// The status of the last released row as recorded, before this filter changed it; null
        /// until a row is released, so the first row is never an on transition.
        /// </summary>
        private bool? _lastStatusOff;
        private long _lastTransitionOnTime = long.MinValue;

        private readonly CheckStatus _checkStatusOff = new CheckStatus(CheckStatusOffDelegate);
        private readonly SetStatus _setStatusOff = new SetStatus(SetStatusOffDelegate);
        #endregion

        public StatusTransitionFilter()
        {
            OnTransitionDelay = 2000;
        }

        public int OnTransitionDelay
        {
            get;
            set;
        }

        public int OffTransitionDelay
        {
            get { return _offTransitionDelay; }
            set { _offTransitionDelay = value; }
        }

        /// <summary>
        /// The status can be assigned only once; assigning another value throws.
        /// </summary>
        public DataValue DataValue
        {
            get { return _dvStatus; }
            set
            {
                if (null == _dvStatus)
                {
                    _dvStatus = value;
                }
                else if (value != _dvStatus)
                {
                    throw new ApplicationException(SpatialTools.FilterAssigned);
                }
            }
        }

        public MultiVariableTimeShifter TimeShifter
        {
            get;
            set;
        }

        #region IDataExitFilter Members

        /// <summary>
        /// Runs once per released row on the status being released. It always returns true, so it
        /// never blocks output.
        /// </summary>
        public bool Filter()
        {
            DataValueInstance dviStatus = _dvStatus.CachedValue;
            if (dviStatus == null || dviStatus.Value == null)
            {
                return true;
            }

            bool statusOff = _checkStatusOff(dviStatus);
            if (!statusOff)
            {
                if (_lastStatusOff == true)
                {
                    _lastTransitionOnTime = dviStatus.Time;
                }
                // Off-to-on: for example, a transition at 10000 with a delay of 2000 keeps rows
                // before 11900 off.
                if (dviStatus.Time < _lastTransitionOnTime + (OnTransitionDelay - TransitionTimeTolerance)
                    || IsTurnedOffBefore(dviStatus.Time + _offTransitionDelay + TransitionTimeTolerance))
                {
                    _setStatusOff(dviStatus);
                }
            }
            _lastStatusOff = statusOff;
            return true;
        }

        /// <summary>
        /// Looks through the queued statuses after the one being released for an off status at
        /// or before targetTime. The queue holds the statuses as recorded, because each is changed
        /// only when it is released.
        /// </summary>
        private bool IsTurnedOffBefore(Int64 targetTime)
        {
            for (int i = 1; i < _dvStatus.DataValueInstances.Count; i++)
            {
                DataValueInstance dvi = _dvStatus.DataValueInstances[i];
                if (dvi == null || dvi.Value == null)
                {
                    continue;
                }
                if (dvi.Time > targetTime)
                {
                    break;
                }
                if (_checkStatusOff(dvi))
                {
                    return true;
                }
            }
            return false;
        }

        public bool IsDependantOn(IDataFilter dataFilter)
        {
            return false;
        }

        public void Complete()
        {
        }
        #endregion

        #region Status Delegates
        static private bool CheckStatusOffDelegate(DataValueInstance dvi)
        {
            EnumerationMember em = ((IDefinedTypeValue)dvi.Value).EnumerationMember;
            return (em == DtiRecordingStatusOff);
        }

        static private void SetStatusOffDelegate(DataValueInstance dvi)
        {
            ((IDefinedTypeValue)dvi.Value).EnumerationMember = DtiRecordingStatusOff;
        }
        #endregion
    }
}

/*
 * Collects harvest flow readings taken while the recording status is off or without both X and Y
 * positions, and adds their total back in ten shares to later readings that do have a position.
 * Filter first checks that all four inputs are set, then routes each call: a status-off or
 * unpositioned reading is folded into a carried total through IsFirstDTIRecordingStatusOffData,
 * and a positioned reading receives one share of that total through Accumulate. The carried total,
 * its share size and the remaining step count persist between Filter calls. Filter returns true on
 * every path.
 */
using System;
using RallaRia.Exceptions;
using RallaRia.RepresentationSystem;
using RallaRia.UnitSystem;
using RallaRia.Utilities;
using RallaRia.GISGeneral;
using RallaRia.RepresentationReference;


namespace RallaRia.EIC.SpatialTools.Dynamics
{
    /// <summary>
    /// A data filter that checks for lost data.
    /// </summary>
    public class LostDataFilter : IDataExitFilter
    {
        #region Private Instance Fields

        /// <summary>
        /// Harvest flow input; its cached reading is either folded into the carried total or
        /// receives a share of it.
        /// </summary>
        private DataValue m_dataValueHarvestFlow;
        /// <summary>
        /// Position inputs; Filter only checks whether their cached values are null.
        /// </summary>
        private DataValue m_dataValueX;
        private DataValue m_dataValueY;
        /// <summary>
        /// Recording status input; a cached value equal to
        /// StatusTransitionFilter.DtiRecordingStatusOff sends the reading into the carried total.
        /// </summary>
        private DataValue m_dataValueDtiRecordingStatus;

        /// <summary>
        /// Total still to be handed out, in the unit of the first collected reading; null when
        /// nothing is carried.
        /// </summary>
        private BaseNumber m_distance;
        /// <summary>
        /// Amount added to each positioned reading, a tenth of the carried total when it was last
        /// set; cleared together with the total.
        /// </summary>
        private BaseNumber m_distanceRange;
        /// <summary>
        /// Positioned readings left before the whole remainder is handed out; reset to 10 whenever
        /// a reading is collected.
        /// </summary>
        private int m_stepsLeft;
        MultiVariableTimeShifter m_Timeshifter;


        #endregion


        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="LostDataFilter"/> class.
        /// </summary>
         public LostDataFilter()
        {
        }

        /// <summary>
        /// Leaves any carried total untouched, so amounts still in m_distance are not handed out
        /// here.
        /// </summary>
        public void Complete()
        {
        }

        #endregion

        #region Public Properties
        public DataValue DataValueX
        {
            get { return m_dataValueX; }
            set { m_dataValueX = value; }
        }
        public DataValue DataValueY
        {
            get { return m_dataValueY; }
            set { m_dataValueY = value; }
        }
        public DataValue DataValueStatus
        {
            get { return m_dataValueDtiRecordingStatus; }
            set { m_dataValueDtiRecordingStatus = value; }
        }
        /// <see cref="IDataExitFilter.DataValue"/>
        public DataValue DataValue
        {
            get { return m_dataValueHarvestFlow; }
            set { m_dataValueHarvestFlow = value; }
        }

        public MultiVariableTimeShifter TimeShifter
        {
            get { return m_Timeshifter; }
            set { m_Timeshifter = value; }
        }
        #endregion



        #region Public Methods
        /// <summary>
        /// Implements the filter to run at every filtering level.
        /// </summary>
        public bool Filter()
        {


            // All four inputs must be assigned before any reading is examined; each return after
            // ExceptionManager.Throw runs only if that call comes back.
            if (m_dataValueHarvestFlow == null)
            {
                string message = string.Format(SpatialTools.DataValueNotSet, "Harvest Flow");
                ExceptionManager.Throw(new ApplicationException(message));
                return true;
            }
            if (m_dataValueX == null)
            {
                string message = string.Format(SpatialTools.DataValueNotSet, "X");
                ExceptionManager.Throw(new ApplicationException(message));
                return true;
            }
            if (m_dataValueY == null)
            {
                string message = string.Format(SpatialTools.DataValueNotSet, "Y");
                ExceptionManager.Throw(new ApplicationException(message));
                return true;
            }
            if (m_dataValueDtiRecordingStatus == null)
            {
                string message = string.Format(SpatialTools.DataValueNotSet, "Status");
                ExceptionManager.Throw(new ApplicationException(message));
                return true;
            }
            // Without a cached harvest flow reading there is nothing to collect or adjust, so the
            // carried state is left as it is.
            DataValueInstance _dataValueInstanceHarvestFlow = m_dataValueHarvestFlow.CachedValue;
            if (_dataValueInstanceHarvestFlow == null)
            {
                return true;
            }
            DataValueInstance _dataValueInstanceStatus = m_dataValueDtiRecordingStatus.CachedValue;
            // Status off takes priority over position: such a reading is collected even when X and
            // Y are present.
            if (_dataValueInstanceStatus != null && _dataValueInstanceStatus.Value == StatusTransitionFilter.DtiRecordingStatusOff)
            {
                // A numeric reading has already been folded into the carried total when
                // GetShiftedValue is called; a non-numeric one skips that call.
                if (IsFirstDTIRecordingStatusOffData(_dataValueInstanceHarvestFlow))
                {
                    m_dataValueHarvestFlow.GetShiftedValue();
                }
                return true;
            }
            DataValueInstance _dataValueInstanceX = m_dataValueX.CachedValue;
            // Only when both positions have cached values does the reading receive a share; the Y
            // value itself is not read.
            if (_dataValueInstanceX != null && m_dataValueY.CachedValue != null)
            {
                Accumulate(_dataValueInstanceHarvestFlow);
                return true;
            }
            // A reading with a missing position is collected the same way as one taken while
            // status is off.
            if (IsFirstDTIRecordingStatusOffData(_dataValueInstanceHarvestFlow))
            {
                m_dataValueHarvestFlow.GetShiftedValue();
            }
            return true;
        }

        /// <see cref="IDataExitFilter.IsDependantOn"/>
        public bool IsDependantOn(IDataFilter dataFilter)
        {
            // Reports a dependency when the other filter's DataValue equals, by ==, any of this
            // filter's four inputs.
            if(dataFilter.DataValue == DataValue)
                return true; 
            
            if (dataFilter.DataValue == this.DataValueX)
                return true;

            if (dataFilter.DataValue == this.DataValueY)
                return true;

            if (dataFilter.DataValue == m_dataValueDtiRecordingStatus)
                return true;

            return false;
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Adds one share of the carried total to the given positioned reading in place. Example: 5
        /// kg collected gives a 0.5 kg share and 10 steps; nine readings each gain 0.5 while the
        /// total falls to 0.5, and the tenth gains that remainder and clears the state.
        /// </summary>
        private void Accumulate(DataValueInstance firstDtiRecordingStatusOffData)
        {
            if (m_distance == null)
            {
                return;
            }
            // Non-numeric readings are passed over without error and without using up a step.
            INumber number = firstDtiRecordingStatusOffData.Value as INumber;
            if (number == null)
            {
                return;
            }
            m_stepsLeft--;
            // The last step hands back whatever remains, so the total always ends at zero.
            if (m_stepsLeft <= 0)
            {
                number.AddInPlace(m_distance);
                m_distance = null;
                m_distanceRange = null;
                return;
            }
            number.AddInPlace(m_distanceRange);
            m_distance.SubtractInPlace(m_distanceRange);
            // Drops the total once it rounds to zero at 14 decimals, so floating-point residue is
            // not spread over later readings.
            if (Math.Round(m_distance.SourceValue, 14) == 0)
            {
                m_distance = null;
                m_distanceRange = null;
            }
        }

        /// <summary>
        /// Folds a reading into the carried total and restarts the ten-step spread; returns true
        /// for any INumber reading, not only the first. Example: 4 still carried plus a reading of
        /// 6 gives a total of 10, a share of 1 and 10 steps left.
        /// </summary>
        private bool IsFirstDTIRecordingStatusOffData(DataValueInstance dataValueInstance)
        {
            string message;
            INumber number = dataValueInstance.Value as INumber;
            if (number == null)
            {
                message = string.Format(SpatialTools.NoINumber, "LostDataFitler.Accumulate");
                ExceptionManager.Throw(new ApplicationException(message));
                return false;
            }
            // The first collected reading starts the total as a new BaseNumber built from its
            // source value and unit, so in-place changes to the total do not alter the reading.
            if (m_distance == null)
            {
                m_distance = new BaseNumber(number.SourceValue, number.SourceUnitOfMeasure);
                m_distanceRange = new BaseNumber(m_distance.SourceValue / 10.0, m_distance.SourceUnitOfMeasure);
                m_stepsLeft = 10;
            }
            else
            {
                // The step count restarts at 10 even if shares of the earlier total were still
                // pending.
                m_distance.AddInPlace(number);

                // The reading is converted into the unit of the step, and the step becomes a
                // tenth of the remaining total.
                number.TargetUnitOfMeasure = m_distanceRange.SourceUnitOfMeasure;

                m_distanceRange = new BaseNumber(m_distance.SourceValue / 10.0, m_distance.SourceUnitOfMeasure);
                m_stepsLeft = 10;
            }
            return true;
        }
        #endregion




    }
}

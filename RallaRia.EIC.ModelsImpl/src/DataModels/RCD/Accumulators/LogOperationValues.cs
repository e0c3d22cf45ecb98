/*
 * Bundles a name, an integer group id and an INumber value into one immutable object: the
 * constructor sets the three readonly fields once, and the read-only properties return them
 * unchanged.
 */
using RallaRia.UnitSystem;

namespace RallaRia.EIC.ModelsImpl.DataModels.RCD.Accumulators
{
    public class LogOperationValues
    {
        private readonly string _logOperationName;
        private readonly INumber _value;
        private readonly int _logOperationGroupId;

        /// <summary>
        /// Arguments are stored without checks, so a null name or value is kept and later returned
        /// as null by the properties.
        /// </summary>
        public LogOperationValues(string logOperationName, int logOperationGroupId, INumber value)
        {
            _logOperationName = logOperationName;
            _logOperationGroupId = logOperationGroupId;
            _value = value;
        }

        public string LogOperationName
        {
            get { return _logOperationName; }
        }

        public int LogOperationGroupId
        {
            get { return _logOperationGroupId; }
        }

        public INumber Value
        {
            get { return _value; }
        }
    }
}

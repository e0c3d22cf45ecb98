/*
 * Ties a task tag to the operator and machine assigned to it, with the machine given by both a
 * type id and a tag id.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class TaskResourceInfo
    {
        private int _taskTagId;
        private int _operatorTagId;
        private int _machineTypeId;
        private int _machineTagId;

        public TaskResourceInfo()
        {
        }

        /// <summary>
        /// All four arguments are ints stored as given, so callers must keep their order (task,
        /// operator, machine type, machine tag); a mix-up still compiles.
        /// </summary>
        public TaskResourceInfo(int taskTagId, int operatorTagId, int machineTypeId, int machineTagId)
        {
            _taskTagId = taskTagId;
            _operatorTagId = operatorTagId;
            _machineTypeId = machineTypeId;
            _machineTagId = machineTagId;
        }

        public int TaskTagId
        {
            get { return _taskTagId; }
            set { _taskTagId = value; }
        }

        public int OperatorTagId
        {
            get { return _operatorTagId; }
            set { _operatorTagId = value; }
        }

        public int MachineTypeId
        {
            get { return _machineTypeId; }
            set { _machineTypeId = value; }
        }

        public int MachineTagId
        {
            get { return _machineTagId; }
            set { _machineTagId = value; }
        }
    }
}

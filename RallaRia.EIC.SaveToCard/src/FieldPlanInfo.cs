/*
 * Immutable link of a task tag to a farm and field tag, written by SetupData.AddFieldPlanInfo as a
 * FieldPlan line in the order task, farm, field.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// Places a task in the plan of a farm's field.
    /// </summary>
    public sealed class FieldPlanInfo
    {
        private int _taskTagId;
        private int _farmTagId;
        private int _fieldTagId;

        /// <summary>
        /// Tags are not checked; any int, including zero, is stored.
        /// </summary>
        public FieldPlanInfo(int taskTagId, int farmTagId, int fieldTagId)
        {
            _taskTagId = taskTagId;
            _farmTagId = farmTagId;
            _fieldTagId = fieldTagId;
        }

        public int TaskTagId
        {
            get { return _taskTagId; }
        }

        public int FarmTagId
        {
            get { return _farmTagId; }
        }

        public int FieldTagId
        {
            get { return _fieldTagId; }
        }
    }
}

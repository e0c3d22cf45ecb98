/*
 * Links one task's tag to the tag of the crop it targets; both default to zero.
 */
namespace RallaRia.EIC.SaveToCard
{
    public sealed class TargetCropInfo
    {
        private int _taskTagId;
        private int _targetCropTagId;
        public TargetCropInfo()
        {
        }

        /// <summary>
        /// Both arguments are ints, so passing them in the wrong order compiles without warning.
        /// </summary>
        public TargetCropInfo(int taskTagId, int targetCropTagId)
        {
            _taskTagId = taskTagId;
            _targetCropTagId = targetCropTagId;
        }

        public int TaskTagId
        {
            get { return _taskTagId; }
            set { _taskTagId = value; }
        }

        public int TargetCropTagId
        {
            get { return _targetCropTagId; }
            set { _targetCropTagId = value; }
        }
    }
}

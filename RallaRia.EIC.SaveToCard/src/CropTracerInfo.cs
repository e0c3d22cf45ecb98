/*
 * Immutable pair of a task tag and its crop tracer, which SetupData.AddCropTracerInfo writes as a
 * CropTracer line with the tracer as its enumeration number.
 */
namespace RallaRia.EIC.SaveToCard
{
    /// <summary>
    /// The crop tracer mode of a task.
    /// </summary>
    public sealed class CropTracerInfo
    {
        private int _taskTagId;
        private CropTracer _cropTracer;

        public CropTracerInfo(int taskTagId, CropTracer cropTracer)
        {
            _taskTagId = taskTagId;
            _cropTracer = cropTracer;
        }

        public int TaskTagId
        {
            get { return _taskTagId; }
        }

        public CropTracer CropTracer
        {
            get { return _cropTracer; }
        }
    }
}

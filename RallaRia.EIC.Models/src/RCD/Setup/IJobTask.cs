/*
 * A task used within a job, linked to one related task.
 */
using RallaRia.RepresentationSystem;

namespace RallaRia.EIC.Models.RCD.Setup
{
    public interface IJobTask : ITask
    {
        ITask RelatedTask { get; set; }
    }
}

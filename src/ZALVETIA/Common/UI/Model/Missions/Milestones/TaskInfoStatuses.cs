/*
 * Task status strings, each prefixed with TASK_; Skipped sits beside Achieved as a separate value.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Milestones
{
	public static class TaskInfoStatuses
    {
        public const string NotActive = "TASK_NOT_ACTIVE";
        public const string InProgress = "TASK_IN_PROGRESS";
        public const string Achieved = "TASK_ACHIEVED";
        public const string Skipped = "TASK_SKIPPED";
    }
}

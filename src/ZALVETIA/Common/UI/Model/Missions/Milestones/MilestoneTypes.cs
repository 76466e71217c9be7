/*
 * Milestone layout type strings, kept as constants to compare against text values.
 */
namespace ZALVETIA.Common.UI.Model.Missions.Milestones
{
	public static class MilestoneTypes
	{
		public const string Multiple = "MULTIPLE";
		public const string ProgressBar = "PROGRESS_BAR";
		public const string Empty = "EMPTY";
		public const string Simple = "SIMPLE";
	}
}

/*
 * Mutable data holder for one goal: a rule id, an optional numeric target, a status and display
 * text.
 */
namespace ZALVETIA.Common.UI.Model.ReelTravelers
{
    public class GoalModel
    {
        public string RuleId { get; set; }
        public double? TargetValue { get; set; }
        public string Status { get; set; }
        public string GoalText { get; set; }
    }
}

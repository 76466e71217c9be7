namespace ZALVETIA.Common.UI.UserInterface.Popups.StampCard
{
    /// <summary>
    /// What the stamp card benefit provider reports for a feature: whether the stamp card benefit
    /// is available.
    /// </summary>
    public class StampCardBenefitStatus
    {
        public bool Available { get; set; }
    }
}

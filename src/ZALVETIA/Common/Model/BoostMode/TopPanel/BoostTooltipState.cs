/*
 * Reasons shown by the boost tooltip in the top panel: locked or maintenance.
 */
namespace ZALVETIA.Common.Model.BoostMode.TopPanel
{
    public enum BoostTooltipState
    {
        Lock,
        Maintenance
    }
}

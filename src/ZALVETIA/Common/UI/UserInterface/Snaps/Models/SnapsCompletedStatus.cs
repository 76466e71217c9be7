/*
 * Completion outcomes, with Succeeded as 0 and the default.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps.Models
{
    public enum SnapsCompletedStatus
    {
        Succeeded,
        Canceled,
        Failed
    }
}

/*
 * Lists mission popup close actions; None is zero, and StartMission follows it.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission
{
    public enum InfinityChallengeMissionPopupCloseAction
    {
        None,
        StartMission
    }
}

namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.BoardUI.Mission
{
    /// <summary>
    /// What IInfinityChallengeMissionPopup closes with; no part reads any field of it.
    /// </summary>
    public class InfinityChallengeMissionPopupCloseResult
    {
    }
}

/*
 * Declares a summary popup with a Unit result, filled from a SummaryInfo.
 */
namespace ZALVETIA.Common.UI.UserInterface.InfinityChallenge.Base.EndSummary
{
    public interface IInfinityChallengeEndSummaryPopup : Slots.Common.StagesBase.IPopupV3<Monosyne.Unit>
    {
        void InitializeData(Slots.Common.Infinity.SummaryInfo summaryInfo);
    }
}

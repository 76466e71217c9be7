/*
 * A year swipe tooltip root that can be shown, hidden and asked whether it is shown.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.UserCenter.ChallengeShowroom.GroupByYear
{
    public interface IYearSwipeTooltip : IContainerRoot
    {
        bool IsTooltipShown { get; }
        void SwipeTooltip_Show();
        void SwipeTooltip_Hide();
    }
}

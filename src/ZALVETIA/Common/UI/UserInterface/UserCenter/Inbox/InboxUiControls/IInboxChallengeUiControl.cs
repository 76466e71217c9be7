/*
 * Challenge inbox item contract taking name, progress and remaining time as preformatted strings,
 * a completed flag with prize amount, and a view prizes event.
 */
using System;
using Monosyne.MVC;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    public interface IInboxChallengeUiControl : IInboxUiControl, IScrollItem, IDisposable
    {
        event Action OnViewPrizesButtonClicked;
        void SetChallengeName(string name);
        void SetChallengeProgress(string progress);
        void SetChallengeRemainigTime(string time);
        void SetChallengeState(bool completed, double prize);
    }
}

/*
 * Board game welcome popup: a disposable popup and content view with a Unit result that supports
 * back navigation and orientation changes. It adds a common title setter and a reward area layout
 * group.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.BoardGames
{
    public interface IBoardGameWelcomePopup : 
        IPopupV3<Unit>,
        IContentViewWithResult<Unit>,
        IContentView,
        IDisposable,
        INavigationBackSupport,
        IChangeOrientationSupport
    {
        void SetCommonTitle();
        LinearLayoutGroupNode RewardArea { get; }
    }
}

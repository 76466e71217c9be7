/*
 * Album recompletion popup: a disposable popup with a Unit result that supports back navigation
 * and orientation changes. It raises LetsGoClicked and shows a restart count.
 */
using System;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common.Navigation;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.RecompletionPopup
{
    public interface IAlbumRecompletionPopup :
        IPopupV3<Unit>,
        IContentViewWithResult<Unit>,
        IContentView,
        IDisposable,
        INavigationBackSupport,
        IChangeOrientationSupport
    {
        event Action LetsGoClicked;
        void SetRestartCountState(int restartCount);
    }
}

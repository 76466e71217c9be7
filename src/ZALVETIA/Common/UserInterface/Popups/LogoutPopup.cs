using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    /// <summary>
    /// Asks the player to confirm logging out. The parts name it only as what the screen factory makes: it shows its
    /// scene and closes with a LogoutPopupResult, Logout from its logout button, Cancel from its cancel button (the
    /// button names are this build's).
    /// </summary>
    [SceneResource("Popups/sceneLogout.object")]
    public class LogoutPopup : PopupV3Layout<LogoutPopupResult>
    {
        protected ButtonNode _logoutBtn;
        protected ButtonNode _cancelBtn;

        public LogoutPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _logoutBtn.Clicked += () => Close(LogoutPopupResult.Logout);
            _cancelBtn.Clicked += () => Close(LogoutPopupResult.Cancel);
        }

        protected override void InitializeComponents()
        {
            _logoutBtn = _sceneObject.FindById<ButtonNode>("LogoutBtn");
            _cancelBtn = _sceneObject.FindById<ButtonNode>("CancelBtn");
            base.InitializeComponents();
        }
    }
}

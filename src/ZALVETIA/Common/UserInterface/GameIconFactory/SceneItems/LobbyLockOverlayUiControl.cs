/*
 * Once initialized, Show writes the given text into the Level node and makes the overlay visible;
 * Hide only hides it and leaves the last text in place.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.GameIconFactory.SceneItems
{
    /// <summary>
    /// The lock title on a locked game icon: it shows the level that unlocks the machine.
    /// </summary>
    [SceneResource("Lobby/Overlays/LockTitle.object")]
    public class LobbyLockOverlayUiControl : UiControl, ILobbyLockOverlayUiControl
    {
        private BitmapTextNode _level;

        public LobbyLockOverlayUiControl(ContainerNode root) : base(root)
        {
        }

        /// <summary>
        /// The control is itself the node, so this hands out the same instance.
        /// </summary>
        public AbstractNode Node => this;

        public void Show(string level)
        {
            _level.TextRenderer.Text = level;
            Visible = true;
        }

        public void Hide()
        {
            Visible = false;
        }

        protected override void InitializeComponents()
        {
            // Show dereferences _level, so it must not be called before this lookup has run.
            _level = _sceneObject.FindById<BitmapTextNode>("Level");
            base.InitializeComponents();
        }
    }
}

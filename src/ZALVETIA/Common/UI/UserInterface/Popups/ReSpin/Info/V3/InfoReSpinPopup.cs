/*
 * Popup that loads the slot's info scene and closes when its start button is clicked, if the scene
 * has one.
 */
using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Info.V3
{
    /// <summary>
    /// The respins info popup: the slot's info popup scene (011's InfoPopup), closed from its start
    /// button.
    /// </summary>
    [SlotResource("slot/popups/info/scene.object")]
    public class InfoReSpinPopup : PopupV3Layout<Unit>
    {
        private ButtonNode _startButton;

        public InfoReSpinPopup(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _startButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.StartButton);
            // The start button is optional. A scene without it gets no handler, and Dispose then
            // has nothing to unsubscribe.
            if (_startButton != null)
                _startButton.Clicked += Close;
        }

        protected override void Dispose(bool disposing)
        {
            if (_startButton != null)
                _startButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}

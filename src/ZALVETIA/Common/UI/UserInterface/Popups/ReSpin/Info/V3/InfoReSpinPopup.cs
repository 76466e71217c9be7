using Monosyne;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;

namespace ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Info.V3
{
    /// <summary>
    /// The respins info popup: tells of the respins to come and closes from its start button. No part
    /// names its scene; "slot/popups/inforespins" follows the start and end respins popups' paths.
    /// </summary>
    [SlotResource("slot/popups/inforespins/scene.object")]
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

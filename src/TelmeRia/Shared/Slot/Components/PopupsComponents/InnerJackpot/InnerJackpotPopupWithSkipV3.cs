using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot
{
    /// <summary>
    /// The win popup with a skip button as well: skipping closes it like the back button does.
    /// </summary>
    public class InnerJackpotPopupWithSkipV3 : InnerJackpotPopupV3
    {
        private ButtonNode _skipButton;

        public InnerJackpotPopupWithSkipV3(ContainerNode node) : base(node)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _skipButton = _sceneObject.FindById<ButtonNode>(DefaultPopupIds.SkipButton);
            if (_skipButton != null)
                _skipButton.Clicked += Close;
        }

        protected override void Dispose(bool disposing)
        {
            if (_skipButton != null)
                _skipButton.Clicked -= Close;
            base.Dispose(disposing);
        }
    }
}

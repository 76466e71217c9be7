/*
 * Click-me overlay popup from the gallery scene resource that closes itself with Unit.Nothing when
 * its button is clicked. InitializeComponents finds the button, and OnInitialize then subscribes
 * the close handler, so the button field must be set before OnInitialize runs.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.TimeTravelBonus.Gallery
{
    [SceneResource("TimeTravelBonus/TtbGallery/clickMe.object", SceneAspect.UI)]
    public class TtbGalleryClickMeOverlayControl : PopupV3Layout<Unit>
    {
        public static class States
        {
            public const string Up = "up";
        }

        protected ButtonNode _clickButton;

        public TtbGalleryClickMeOverlayControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            _clickButton.Clicked += () => { Close(Unit.Nothing); };
            base.OnInitialize();
        }

        /// <summary>
        /// Sends only the Up event to the button's state machine and does not close the popup.
        /// </summary>
        public void ClickButton_Up()
        {
            _clickButton.StateMachine.SendEvent(States.Up);
        }

        protected override void InitializeComponents()
        {
            _clickButton = _sceneObject.FindById<ButtonNode>("ClickButton");

            base.InitializeComponents();
        }
    }
}

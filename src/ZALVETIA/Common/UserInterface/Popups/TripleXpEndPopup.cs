/*
 * Shows the triple-XP end popup from its scene resource; the OK button closes it with
 * Unit.Nothing, and the *_Up methods push "up" into the button state machines.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.Popups
{
    [SceneResource("Popups/PopupsXp/TripleXpLevelUpFasterEnd.object")]
    public class TripleXpEndPopup : PopupV3<Unit>
    {
        protected ControlNode _tripleXpLevelUpFasterEnd;
        protected ButtonNode _closeBtn;
        protected ButtonNode _okBtn;
        protected ControlNode _popup_bounds;

        public TripleXpEndPopup(ContainerNode node)
            : base(node)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Only the OK button closes the popup, and no sound subscription is made, so there is
            // nothing to release on dispose.
            _okBtn.Clicked += () =>
            {
                Close(Unit.Nothing);
            };
        }



        /// <summary>
        /// Up matches the literal sent by the *_Up methods.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }
        public void OkBtn_Up()
        {
            _okBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            // The lookups are scoped under TripleXpLevelUpFasterEnd and finish before
            // base.InitializeComponents runs.
            _tripleXpLevelUpFasterEnd = _sceneObject.FindById<ControlNode>("TripleXpLevelUpFasterEnd");
            _closeBtn = _tripleXpLevelUpFasterEnd.FindById<ButtonNode>("CloseBtn");
            _okBtn = _tripleXpLevelUpFasterEnd.FindById<ButtonNode>("OkBtn");
            _popup_bounds = _tripleXpLevelUpFasterEnd.FindById<ControlNode>("popup_bounds");
            base.InitializeComponents();
        }
    }
}

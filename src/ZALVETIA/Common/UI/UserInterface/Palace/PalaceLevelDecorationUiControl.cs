/*
 * Wraps one decoration scene object whose resource path is filled in at load time, finds its
 * single "decoration" control during initialization, and turns it left or right by sending the
 * matching event to that control's state machine.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Palace
{
    [NotUniquePerMoment(14)]
    [DynamicSceneResource("Palace/Building/decoration{1}.object")]
    public class PalaceLevelDecorationUiControl : UiControl
    {
        public static class States
        {
            public const string Left = "left"; // "left" 
            public const string Right = "right"; // "right" 
        }

        protected ControlNode _decoration;

        public PalaceLevelDecorationUiControl(AbstractNode rootNode) : base(rootNode) { }

        /// <summary>
        /// Both methods need InitializeComponents to have set _decoration first; they send the
        /// literal event names that match States.Left and States.Right.
        /// </summary>
        public void Decoration_Left()
        {
            _decoration.StateMachine.SendEvent("left");
        }

        public void Decoration_Right()
        {
            _decoration.StateMachine.SendEvent("right");
        }

        protected override void InitializeComponents()
        {
            _decoration = _sceneObject.FindById<ControlNode>("decoration");

            base.InitializeComponents();
        }
    }
}

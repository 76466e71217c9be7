/*
 * Wraps one album dot scene object and switches it between its off and on looks by sending events
 * to the dotStates state machine, which is found once during component initialization.
 */
namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [NotUniquePerMoment(8)]
    [SceneResource("Snaps/Album/dot.object")]
    public class SnapsAlbumDotUiControl : LayoutElementUiControl
    {
        public static class States
        {
            public const string Off = "off";
            public const string On = "on";
        }

        /// <summary>Path: dot → ControlNode dotStates</summary>
        protected ControlNode _dotStates;

        public SnapsAlbumDotUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Both dot methods only send an event, and they need InitializeComponents to have run
        /// first because _dotStates stays null until then.
        /// </summary>
        public void DotStates_Off()
        {
            _dotStates.StateMachine.SendEvent(States.Off);
        }

        public void DotStates_On()
        {
            _dotStates.StateMachine.SendEvent(States.On);
        }

        protected override void InitializeComponents()
        {
            _dotStates = _sceneObject.FindById<ControlNode>("dotStates");
            base.InitializeComponents();
        }
    }
}

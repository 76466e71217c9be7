/*
 * Wraps one paging-dot scene object and switches its padingStates node between the default and
 * active states. InitializeComponents must assign _padingStates before either switch method is
 * called.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/paging.object")]
    [NotUniquePerMoment(2)]
    public class PalaceTimeBonusDotUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Assigned in InitializeComponents and null until then, so PadingStates_Default and
        /// PadingStates_Active depend on that lookup having run.
        /// </summary>
        protected ControlNode _padingStates;

        public PalaceTimeBonusDotUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        public void PadingStates_Default()
        {
            _padingStates.StateMachine.SendEvent(States.Default);
        }

        public void PadingStates_Active()
        {
            _padingStates.StateMachine.SendEvent(States.Active);
        }

        protected override void InitializeComponents()
        {
            _padingStates = _sceneObject.FindById<ControlNode>("padingStates");

            base.InitializeComponents();
        }

        /// <summary>
        /// These event ids must match the state names defined in paging.object, because they are
        /// sent to the state machine as plain strings.
        /// </summary>
        public static class States
        {
            // padingStates
            public const string Default = "default";
            public const string Active = "active";
        }
    }
}

/*
 * Wraps a scene object's background so album group pages can play its animation states and reach a
 * color-corrected holder for group background content. InitializeComponents finds the
 * "backgroundStates" control node and its "GroupBgHolder" child before calling the base
 * initialization. Each state method sends a named event to that node's state machine, so none can
 * run before initialization. The intro animation is the "show" event.
 */
using ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.GroupPages;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Odysseus.GroupPages
{
    [DynamicSceneResource("{Odysseus}/GroupPages/groupBackground.object")]
    public class OdysseusGroupPageBackgroundUiControl : UiControl, IAlbumGroupBackgroundUiControl
    {
        /// <summary>
        /// Event names sent to the background node's state machine by the matching BackgroundStates
        /// methods.
        /// </summary>
        public static class States
        {
            public const string Static = "static";
            public const string Show = "show";
            public const string Hide = "hide";
        }

        protected ControlNode _backgroundStates;
        protected ColorCorrectionNode _groupBgHolder;

        public AbstractNode Scene => this;
        /// <summary>
        /// Exposes the holder as a plain ContainerNode, so callers can add children without
        /// depending on its color-correction type.
        /// </summary>
        public ContainerNode BackgroundHolder => _groupBgHolder;

        public OdysseusGroupPageBackgroundUiControl(AbstractNode rootNode) : base(rootNode) {}

        public void SetCompletedState(bool groupCompleted)
        {
            
        }

        public void ShowIntroAnimation()
        {
            BackgroundStates_Show();
        }

        public void BackgroundStates_Static()
        {
            _backgroundStates.StateMachine.SendEvent(States.Static);
        }

        public void BackgroundStates_Show()
        {
            _backgroundStates.StateMachine.SendEvent(States.Show);
        }

        public void BackgroundStates_Hide()
        {
            _backgroundStates.StateMachine.SendEvent(States.Hide);
        }

        protected override void InitializeComponents()
        {
            _backgroundStates = _sceneObject.FindById<ControlNode>("backgroundStates");
            // The holder is searched only under backgroundStates, not the whole scene object, so
            // it must be a descendant of that node.
            _groupBgHolder = _backgroundStates.FindById<ColorCorrectionNode>("GroupBgHolder");

            base.InitializeComponents();
        }
    }
}

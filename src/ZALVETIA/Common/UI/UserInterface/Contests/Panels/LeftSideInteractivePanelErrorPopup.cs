/*
 * Binds a popup layout to a scene resource and lets callers drive its close button.
 * InitializeComponents finds the popup's nodes by id, each lookup inside the node found before it.
 * The three CloseBtn methods send named events to the button's state machine. They read _closeBtn,
 * which is only set in InitializeComponents, so that must run first.
 */
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using ZALVETIA.Common.UI.UserInterface.Popups;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels
{
    [SceneResource("Panels/LeftSideInteractivePanelErrorPopup/screen.object", SceneAspect.Classic)]
    public class LeftSideInteractivePanelErrorPopup : PopupV3Layout<Unit>
    {
        protected ControlNode _smallWinPopup;
        protected ContainerNode _txtLoseLine1;
        protected ContainerNode _txtLoseLine2;
        protected ButtonNode _closeBtn;
        protected ContainerNode _txtLoseLine3;
        protected BitmapTextNode _txtLoseLine1txt;
        protected BitmapTextNode _txtLoseLine2txt;
        protected BitmapTextNode _txt;



        /// <summary>
        /// All node fields stay unassigned until InitializeComponents runs.
        /// </summary>
        public LeftSideInteractivePanelErrorPopup(ContainerNode node) : base(node)
        {
        }

        public void CloseBtn_NoSoundHover()
        {
            // The event is the plain string from States, so it must match an event name the
            // button's state machine defines.
            BaseStateExtension.SendEvent(_closeBtn.StateMachine, LeftSideInteractivePanelErrorPopup.States.NoSoundHover);
        }
        public void CloseBtn_YesSoundHover()
        {
            BaseStateExtension.SendEvent(_closeBtn.StateMachine, LeftSideInteractivePanelErrorPopup.States.YesSoundHover);
        }

        public void CloseBtn_Up()
        {
            BaseStateExtension.SendEvent(_closeBtn.StateMachine, LeftSideInteractivePanelErrorPopup.States.Up);
        }
        protected override void InitializeComponents()
        {
            _smallWinPopup = _sceneObject.FindById<ControlNode>("SmallWinPopup");
            // Each lookup is scoped to its parent, which is why three different nodes can share
            // the id "txt".
            _txtLoseLine1 = _smallWinPopup.FindById<ContainerNode>("txtLoseLine1");
            _txtLoseLine2 = _smallWinPopup.FindById<ContainerNode>("txtLoseLine2");
            _closeBtn = _smallWinPopup.FindById<ButtonNode>("CloseBtn");
            // The third text container is found under the close button, not under the popup root.
            _txtLoseLine3 = _closeBtn.FindById<ContainerNode>("txtLoseLine3");
            _txtLoseLine1txt = _txtLoseLine1.FindById<BitmapTextNode>("txt");
            _txtLoseLine2txt = _txtLoseLine2.FindById<BitmapTextNode>("txt");
            _txt = _txtLoseLine3.FindById<BitmapTextNode>("txt");



            // The base call comes after every field is assigned.
            base.InitializeComponents();
        }

        public static class States
        {
            public const string NoSoundHover = "noSoundHover";
            public const string YesSoundHover = "yesSoundHover";
            public const string Up = "up";
        }
    }
}

/*
 * Wraps a progress tooltip scene object, finds its nodes by id and drives their state machines by
 * sending them named events. InitializeComponents must run before any other method, since each one
 * reads a field it assigns. Show and Hide are shorthands for the tooltip's show and hide events.
 */
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.FortuneBattles
{
    [DynamicSceneResource("{FortuneBattles}/Album/progressTooltip.object", SceneAspect.Default)]
    public class FortuneBattlesMainPageTooltipUiControl : UiControl
    {
        protected Monosyne.Scene.V3.ControlNode _progressTooltipStates;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _fakeBtn;

        protected Monosyne.Scene.V3.SpriteNode _statueStates;

        protected Monosyne.Scene.V3.Widgets.ButtonNode _fortuneInfoBtn;

        public FortuneBattlesMainPageTooltipUiControl(Monosyne.Scene.V3.AbstractNode rootNode)
            : base(rootNode)
        {
        }

        public void Show()
        {
            this.ProgressTooltipStates_Show();
        }

        public void Hide()
        {
            this.ProgressTooltipStates_Hide();
        }

        public void ProgressTooltipStates_Init()
        {
            Monosyne.Fsm.BaseStateExtension.SendEvent(this._progressTooltipStates.StateMachine, "init");
        }

        public void ProgressTooltipStates_Show()
        {
            Monosyne.Fsm.BaseStateExtension.SendEvent(this._progressTooltipStates.StateMachine, "show");
        }

        public void ProgressTooltipStates_Hide()
        {
            Monosyne.Fsm.BaseStateExtension.SendEvent(this._progressTooltipStates.StateMachine, "hide");
        }

        /// <summary>
        /// Sends up to this button's own state machine, not to the tooltip's.
        /// </summary>
        public void FakeBtn_Up()
        {
            Monosyne.Fsm.BaseStateExtension.SendEvent(this._fakeBtn.StateMachine, "up");
        }

        public void FortuneInfoBtn_Up()
        {
            Monosyne.Fsm.BaseStateExtension.SendEvent(this._fortuneInfoBtn.StateMachine, "up");
        }

        protected override void InitializeComponents()
        {
            // The tooltip node is found first because the three lookups below search inside it,
            // not the whole scene object.
            this._progressTooltipStates = this._sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("progressTooltipStates");
            this._fakeBtn = this._progressTooltipStates.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("fakeBtn");
            // _statueStates is looked up here, but no method in this class sends it an event.
            this._statueStates = this._progressTooltipStates.FindById<Monosyne.Scene.V3.SpriteNode>("statueStates");
            this._fortuneInfoBtn = this._progressTooltipStates.FindById<Monosyne.Scene.V3.Widgets.ButtonNode>("fortuneInfoBtn");
            base.InitializeComponents();
        }

        /// <summary>
        /// Holds the event names as constants, though the methods above pass the same literals
        /// instead of these.
        /// </summary>
        public static class States
        {
            public const string Init = "init";

            public const string Show = "show";

            public const string Hide = "hide";

            public const string Up = "up";
        }
    }
}

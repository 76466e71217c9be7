/*
 * Wraps the leaves wheel scene object: a dim layer holding the wheel, which holds a clickable
 * button. OnInitialize re-raises button clicks as OnWheelClicked. The async methods post show,
 * animation and hide to the wheel, and on and off to the dim, returning tasks the caller can await
 * and cancel. FastDim, FastUndim and HighlightWheelState send events immediately instead, and the
 * walkthrough highlight calls do nothing for this component.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/leavesWheel.object")]
    public class PalaceWheelMilestoneUiControl : UiControl, ILeavesDimableWalkthroughComponent, IDimableWalkthroughComponent
    {
        #region Protected members

        protected ControlNode _dim;

        protected ControlNode _leavesWheel;

        protected ButtonNode _wheelBtn;

        #endregion

        /// <summary>
        /// Raised on each wheelBtn click, through a lambda subscribed in OnInitialize and never
        /// removed.
        /// </summary>
        public event Action OnWheelClicked;

        public PalaceWheelMilestoneUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _wheelBtn.Clicked += () => { OnWheelClicked?.Invoke(); };
        }

        /// <summary>
        /// Posts the same "animation" id that LeavesWheel_Animation sends, but returns a task tied
        /// to the token.
        /// </summary>
        public Task TriggerWheelAnimationAsync(CancellationToken token)
        {
            return _leavesWheel.PostStateMachineEventAsync(States.Animation, token);
        }

        public Task PlayWheelAppearingAnimationAsync(CancellationToken token)
        {
            return _leavesWheel.PostStateMachineEventAsync(States.Show, token);
        }

        public Task PlayWheelDisappearingAnimationAsync(CancellationToken token)
        {
            return _leavesWheel.PostStateMachineEventAsync(States.Hide, token);
        }

        /// <summary>
        /// Returns the wheel to its default state; no separate highlight node is involved.
        /// </summary>
        public void HighlightWheelState()
        {
            LeavesWheel_Default();
        }

        /// <summary>
        /// Instant counterparts to DimUiComponent and UndimUiComponent: they send "dimmed" and
        /// "default" rather than "on" and "off", and return nothing to await.
        /// </summary>
        public void FastDim()
        {
            Dim_Dimmed();
        }

        public void FastUndim()
        {
            Dim_Default();
        }

        public Task DimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync(States.On, token);
        }

        public Task UndimUiComponent(CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync(States.Off, token);
        }

        /// <summary>
        /// No-op, as is UnhighlightComponent; the only wheel highlight in this class is
        /// HighlightWheelState.
        /// </summary>
        public void HighlightComponent()
        {
        }

        public void UnhighlightComponent()
        {
        }



        #region Dim state area

        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent(States.Default);
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent(States.On);
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent(States.Off);
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent(States.Dimmed);
        }

        #endregion

        #region LeavesWheel state area

        public void LeavesWheel_Hidden()
        {
            _leavesWheel.StateMachine.SendEvent(States.Hidden);
        }

        public void LeavesWheel_Default()
        {
            _leavesWheel.StateMachine.SendEvent(States.Default);
        }

        public void LeavesWheel_Animation()
        {
            _leavesWheel.StateMachine.SendEvent(States.Animation);
        }

        public void LeavesWheel_Hide()
        {
            _leavesWheel.StateMachine.SendEvent(States.Hide);
        }

        public void LeavesWheel_Show()
        {
            _leavesWheel.StateMachine.SendEvent(States.Show);
        }

        #endregion

        #region WheelBtn state area

        public void WheelBtn_Up()
        {
            _wheelBtn.StateMachine.SendEvent(States.Up);
        }

        #endregion

        /// <summary>
        /// Lookups follow the tree dim, then leavesWheel, then wheelBtn, and all three are set
        /// before base.InitializeComponents. OnInitialize needs _wheelBtn from here to subscribe to
        /// clicks.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _leavesWheel = _dim.FindById<ControlNode>("leavesWheel");
            _wheelBtn = _leavesWheel.FindById<ButtonNode>("wheelBtn");

            base.InitializeComponents();
        }

        /// <summary>
        /// "hidden" and "hide" are separate wheel states: LeavesWheel_Hidden sends the first, while
        /// LeavesWheel_Hide and PlayWheelDisappearingAnimationAsync send the second.
        /// </summary>
        public static class States
        {
            // dim
            public const string Default = "default";
            public const string On = "on";
            public const string Off = "off";
            public const string Dimmed = "dimmed";

            // leavesWheel
            public const string Hidden = "hidden";
            public const string Animation = "animation";
            public const string Hide = "hide";
            public const string Show = "show";

            // wheelBtn
            public const string Up = "up";
        }
    }
}

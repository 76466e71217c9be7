/*
 * Wraps the super bonus wheel icon scene, an adaptive asset, as a control whose visuals are driven
 * by string events sent to nested state machines: the icon root, the wheel indicator, the wheel
 * panel, the small wheel, its spin states and the undocked button. InitializeComponents resolves
 * those nodes top-down, and OnInitialize forwards the button's clicks through ButtonClicked. Each
 * remaining method sends one event. The async variants post the event and hand back a task, while
 * the underscore-named ones only send it and return.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.SuperBonus;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    [SceneResource("SuperBonus/WheelFooterIcon/wheel@.object", SceneAspect.Adaptive)]
    public class SuperBonusSlotsWheelIconControl :
        UiControl,
        IBonusButtonAnimationControl
    {
        protected ControlNode _wheelIconStates;
        protected ControlNode _wheel_indicator;
        protected RenderStatesNode _roulette;
        protected ControlNode _wheelStates;
        protected ControlNode _small_wheel;
        protected ButtonNode _small_wheelUndockedBtn;
        protected MultilineBitmapTextNode _tooltip_txt;
        protected ControlNode _spinStates;        

        /// <summary>
        /// Event names must match the states defined in the scene asset. Several are shared across
        /// nodes: static for the icon root and spin states, empty for the indicator and wheel
        /// panel, and up for the small wheel and the button.
        /// </summary>
        public static class States
        {
            public const string Static = "static";
            public const string AnimToCenter = "animToCenter";
            public const string Empty = "empty";
            public const string CaseSmall = "case_small";
            public const string CaseTall = "case_tall";
            public const string TooltipEmpty = "tooltip_empty";
            public const string TooltipHide = "tooltip_hide";
            public const string TooltipShow = "tooltip_show";
            public const string DockedShow = "docked_show";
            public const string Docked = "docked";
            public const string DockedHide = "docked_hide";
            public const string UndockedShow = "undocked_show";
            public const string UndockedHide = "undocked_hide";
            public const string DisableShow = "disable_show";
            public const string DisableHide = "disable_hide";
            public const string Disable = "disable";
            public const string DisabledDice = "disabled_dice";
            public const string EnabledDice = "enabled_dice";
            public const string Up = "up";
            public const string Down = "down";
            public const string Spin = "spin";
            public const string Loop = "loop";
        }

        /// <summary>
        /// Exposes the undocked button node directly, so callers can reach it without going through
        /// this control's methods.
        /// </summary>
        public ButtonNode SuperBonusWheelButton =>
            _small_wheelUndockedBtn;

        /// <summary>
        /// Raised on each click of the undocked button. Subscribers are optional because the
        /// forwarding uses a null-conditional invoke.
        /// </summary>
        public event System.Action ButtonClicked;

        public SuperBonusSlotsWheelIconControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The lambda reads ButtonClicked at click time, so handlers added after initialization
            // are still reached.
            _small_wheelUndockedBtn.Clicked += () => ButtonClicked?.Invoke();
        }

        /// <summary>
        /// Targets the wheel panel, like WheelStates_TooltipShow, but returns a task that callers
        /// can await and cancel through the token.
        /// </summary>
        public Task ShowTooltipAsync(CancellationToken cancellationToken = default) =>
            _wheelStates.PostStateMachineEventAsync(States.TooltipShow, cancellationToken);

        public Task HideTooltipAsync(CancellationToken cancellationToken = default) =>
            _wheelStates.PostStateMachineEventAsync(States.TooltipHide, cancellationToken);

        /// <summary>
        /// Fulfils IBonusButtonAnimationControl by posting animToCenter to the icon root.
        /// ResetAnimationState returns that same node to static.
        /// </summary>
        public Task ShowBonusButtonAnimationAsync(CancellationToken cancellationToken) =>
            _wheelIconStates.PostStateMachineEventAsync(SuperBonusSlotsWheelIconControl.States.AnimToCenter, cancellationToken);

        public void ResetAnimationState()
        {
            WheelIconStates_Static();
        }

        /// <summary>
        /// Picks the indicator layout only while the indicator is still empty, and later calls
        /// leave a chosen case as it is. Example: when empty, isSpinButtonNarrow true goes to
        /// case_small, but if the indicator is already case_tall, a narrow call changes nothing.
        /// </summary>
        public void SetStateForCurrentSpinButton(bool isSpinButtonNarrow)
        {
            if (_wheel_indicator.IsInState(States.Empty))
            {
                if (isSpinButtonNarrow)
                {
                    WheelIndicator_CaseSmall();
                }
                else
                {
                    WheelIndicator_CaseTall();
                }
            }
        }

        // State machine methods

        public void WheelIconStates_Static() =>
            _wheelIconStates.StateMachine.SendEvent(States.Static);

        public void WheelIconStates_AnimToCenter() =>
            _wheelIconStates.StateMachine.SendEvent(States.AnimToCenter);

        public void WheelIndicator_Empty() =>
            _wheel_indicator.StateMachine.SendEvent(States.Empty);

        public void WheelIndicator_CaseSmall() =>
            _wheel_indicator.StateMachine.SendEvent(States.CaseSmall);

        public void WheelIndicator_CaseTall() =>
            _wheel_indicator.StateMachine.SendEvent(States.CaseTall);

        public void WheelStates_TooltipEmpty() =>
            _wheelStates.StateMachine.SendEvent(States.TooltipEmpty);

        public void WheelStates_TooltipHide() =>
            _wheelStates.StateMachine.SendEvent(States.TooltipHide);

        public void WheelStates_TooltipShow() =>
            _wheelStates.StateMachine.SendEvent(States.TooltipShow);

        public void WheelStates_Empty() =>
            _wheelStates.StateMachine.SendEvent(States.Empty);

        public void WheelStates_DockedShow() =>
            _wheelStates.StateMachine.SendEvent(States.DockedShow);

        public void WheelStates_Docked() =>
            _wheelStates.StateMachine.SendEvent(States.Docked);

        public void WheelStates_DockedHide() =>
            _wheelStates.StateMachine.SendEvent(States.DockedHide);

        public void WheelStates_UndockedShow() =>
            _wheelStates.StateMachine.SendEvent(States.UndockedShow);

        public void WheelStates_UndockedHide() =>
            _wheelStates.StateMachine.SendEvent(States.UndockedHide);

        public void WheelStates_DisableShow() =>
            _wheelStates.StateMachine.SendEvent(States.DisableShow);

        public void WheelStates_DisableHide() =>
            _wheelStates.StateMachine.SendEvent(States.DisableHide);

        public void WheelStates_Disable() =>
            _wheelStates.StateMachine.SendEvent(States.Disable);

        public void SmallWheel_DisabledDice() =>
            _small_wheel.StateMachine.SendEvent(States.DisabledDice);

        public void SmallWheel_EnabledDice() =>
            _small_wheel.StateMachine.SendEvent(States.EnabledDice);

        public void SmallWheel_Up() =>
            _small_wheel.StateMachine.SendEvent(States.Up);

        public void SmallWheel_Down() =>
            _small_wheel.StateMachine.SendEvent(States.Down);

        /// <summary>
        /// Static here goes to the spin states node, unlike WheelIconStates_Static, which uses the
        /// icon root.
        /// </summary>
        public void SpinStates_Static() =>
            _spinStates.StateMachine.SendEvent(States.Static);

        public void SpinStates_Spin() =>
            _spinStates.StateMachine.SendEvent(States.Spin);

        public void SpinStates_Loop() =>
            _spinStates.StateMachine.SendEvent(States.Loop);

        /// <summary>
        /// Reuses the up event name also sent to the small wheel, but on the button's own state
        /// machine.
        /// </summary>
        public void SmallWheelUndockedBtn_Up() =>
            _small_wheelUndockedBtn.StateMachine.SendEvent(States.Up);

        protected override void InitializeComponents()
        {
            // Each lookup searches under a node found just before, so the order is fixed: icon
            // root, then indicator and roulette, then the wheel panel and its children, and last
            // the spin states under the small wheel.
            _wheelIconStates = _sceneObject.FindById<ControlNode>("wheelIconStates");
            _wheel_indicator = _wheelIconStates.FindById<ControlNode>("wheel_indicator");
            _roulette = _wheelIconStates.FindById<RenderStatesNode>("roulette");
            _wheelStates = _wheel_indicator.FindById<ControlNode>("wheelStates");
            _small_wheel = _wheelStates.FindById<ControlNode>("small_wheel");
            _small_wheelUndockedBtn = _wheelStates.FindById<ButtonNode>("small_wheelUndockedBtn");
            _tooltip_txt = _wheelStates.FindById<MultilineBitmapTextNode>("tooltip_txt");            
            _spinStates = _small_wheel.FindById<ControlNode>("spinStates");

            base.InitializeComponents();
        }
    }
}

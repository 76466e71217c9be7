using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;
using Slots.Common.Helpers;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Slot.Components.InfoTooltip
{
    /// <summary>
    /// An info button of the slot scene and the tooltip it opens. The button is found by ButtonId
    /// (the id given to the constructor, "info_button" as the modules give it, unless overridden) and the tooltip by TooltipId ("tooltip"
    /// unless overridden); the tooltip starts hidden and opens when the game state machine starts (InitGame) and
    /// ShowOnStartCondition holds. While disabled, a press of the button does nothing.
    /// </summary>
    public class InfoTooltipComponent : ListenerSlotComponent<SpinResult, IGameStateMachine<SpinResponse>>
    {
        private readonly string _buttonId;
        private bool _isEnabled = true;

        protected GameComponent _button;
        protected GameComponent _tooltipScene;
        protected InfoTooltip _tooltip;
        /// <summary>
        /// Disables the tooltip while anything holds it (Slot167's jackpot lock), enables it on the last release.
        /// </summary>
        protected readonly HoldAction _enableAction;

        protected virtual string ButtonId => _buttonId;

        protected virtual string TooltipId => "tooltip";

        protected virtual bool ShowOnStartCondition => false;

        public InfoTooltipComponent(string buttonId = "info_button")
        {
            _buttonId = buttonId;
            _enableAction = new HoldAction(DisableTooltip, EnableTooltip);
        }

        public override void Initialize()
        {
            base.Initialize();
            _button = MachineEnvironment.SlotScene.BfSearch<GameComponent>(ButtonId);
            _tooltipScene = MachineEnvironment.SlotScene.BfSearch<GameComponent>(TooltipId);
            _tooltipScene.Visible = false;
            _tooltip = CreateTooltip(_button, _tooltipScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _button.SubscribeOnClicked(OnButtonClicked);
            GameStateMachine.InitGame.Entered += OnGameStarted;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.InitGame.Entered -= OnGameStarted;
            _button?.UnsubscribeOnClicked(OnButtonClicked);
            base.Unsubscribe();
        }

        protected virtual InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
        {
            return new InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea, "show", "hide");
        }

        protected void EnableTooltip()
        {
            _isEnabled = true;
        }

        /// <summary>
        /// An open tooltip is hidden too.
        /// </summary>
        protected void DisableTooltip()
        {
            _isEnabled = false;
            _tooltip.HideTooltip();
        }

        protected void SetButtonVisible(bool visible)
        {
            _button.Visible = visible;
        }

        /// <summary>
        /// The conditions read the start response, which the state machine holds once it has started.
        /// </summary>
        private void OnGameStarted()
        {
            if (ShowOnStartCondition)
                _tooltip.ShowTooltip();
        }

        private void OnButtonClicked()
        {
            if (_isEnabled)
                _tooltip.ShowTooltip();
        }
    }
}

/*
 * Binds the info tooltip to the "btn_jackpot" button. The tooltip opens at start only when the
 * current response has no free spins and no respins. The component also mirrors the footer's
 * big-button enable state on that button, toggling whether it can be touched and posting an up or
 * disabled state event.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot137.Jackpot
{
    internal class Slot137BaseJackpotTooltipComponent : InfoTooltipComponent
    {
        protected override bool ShowOnStartCondition
        {
            get { return GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0 && GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0; }
        }

        private readonly string _buttonUpState = "up";

        private readonly string _buttonDisabledState = "dis";

        /// <summary>
        /// A null argument keeps the default state name: "up" for enabled and "dis" for disabled.
        /// </summary>
        public Slot137BaseJackpotTooltipComponent(string buttonUpState = null, string buttonDisabledState = null) : base("btn_jackpot")
        {
            if (buttonUpState != null)
                _buttonUpState = buttonUpState;
            if (buttonDisabledState != null)
                _buttonDisabledState = buttonDisabledState;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.Footer.OnBigButtonsEnableChanged += EnablePopupButton;
        }

        public override void Unsubscribe()
        {
            // Footer is null-checked here but not in Subscribe, so unsubscribing stays possible
            // after the footer is gone.
            if (MachineEnvironment.Footer != null)
                MachineEnvironment.Footer.OnBigButtonsEnableChanged -= EnablePopupButton;
            base.Unsubscribe();
        }

        private void EnablePopupButton(bool enabled)
        {
            _button.SetIsTouchable(enabled);
            
            _button.PostStateMachineEvent(enabled ? _buttonUpState : _buttonDisabledState);
        }
    }
}

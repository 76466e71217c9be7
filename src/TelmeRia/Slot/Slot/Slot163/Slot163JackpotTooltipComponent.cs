/*
 * Info tooltip bound to the "btn_jackpot" button. It shows at start only when the current stop
 * response has no free spins and is not a bonus. The button's touchability and its "up"/"dis"
 * state follow the footer's big-button enable changes, subscribed in Initialize and removed in
 * Unsubscribe.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using TelmeRia.Shared.Slot.Components.InfoTooltip;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot163
{
	internal class Slot163JackpotTooltipComponent : InfoTooltipComponent
	{
		public Slot163JackpotTooltipComponent() : base("btn_jackpot")
		{

		}

		protected override bool ShowOnStartCondition
		{
			get
			{
			    // A response with any free spins, or one flagged as a bonus, suppresses the
			    // tooltip on start.
			    return GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0 && !GameStateMachine.Stop.CurrentResponse.IsBonus;
			}
		}

		public override void Initialize()
		{
			base.Initialize();

			MachineEnvironment.Footer.OnBigButtonsEnableChanged += EnablePopupButton;
		}

		public override void Unsubscribe()
		{
			// The null check lets Unsubscribe run even when the footer is already gone.
			if (MachineEnvironment.Footer != null)
			{
				MachineEnvironment.Footer.OnBigButtonsEnableChanged -= EnablePopupButton;
			}

			base.Unsubscribe();
		}

		protected override TelmeRia.Shared.Slot.Components.InfoTooltip.InfoTooltip CreateTooltip(GameComponent button, GameComponent tooltip)
		{
			return new Slot137InfoTooltip(MachineEnvironment.Game, button, tooltip, MachineEnvironment.CheatArea, 10000);
		}

		private void EnablePopupButton(bool enabled)
		{
			_button.SetIsTouchable(enabled);
			// Enabling posts "up" and disabling posts "dis" to the button's state machine,
			// alongside its touchability.
			_button.PostStateMachineEvent(enabled ? "up" : "dis");
		}
	}
}

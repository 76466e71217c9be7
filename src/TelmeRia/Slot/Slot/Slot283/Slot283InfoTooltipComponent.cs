/*
 * Controls the visibility of the "btn_jackpot" tooltip button from game state events. The button
 * is shown when EndOfFreeSpins is entered or Bonus exits. It is hidden while Bonus is entering and
 * when FreeSpinRecovery or FreeSpin is entered.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283InfoTooltipComponent : InfoTooltipComponent
	{
		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		private readonly bool _isShowOnStart;

		protected override bool ShowOnStartCondition
		{
			get
			{
                // The count check keeps the button hidden at start whenever the current response
                // still carries free spins.
                return _isShowOnStart && this.CurrentResponse.FreeSpins.Count == 0;
			}
		}

		public Slot283InfoTooltipComponent(IGameStateMachine<SpinResponse> stateMachine)
			: base("btn_jackpot")
		{
			_stateMachine = stateMachine;
		}

		public override void Subscribe()
		{
			base.Subscribe();
			// Show and hide handlers are attached after the base subscription.
			_stateMachine.GetResponseState("EndOfFreeSpins").Entered += ShowButton;
			_stateMachine.GetResponseState("Bonus").Exited += ShowButton;
			_stateMachine.GetResponseState("Bonus").Entering += HideButton;
			_stateMachine.GetResponseState("FreeSpinRecovery").Entered += HideButton;
			_stateMachine.GetResponseState("FreeSpin").Entered += HideButton;
		}

		public override void Unsubscribe()
		{
			// Each handler attached in Subscribe is removed here on the same state and event,
			// before the base unsubscribes.
			_stateMachine.GetResponseState("EndOfFreeSpins").Entered -= ShowButton;
			_stateMachine.GetResponseState("Bonus").Exited -= ShowButton;
			_stateMachine.GetResponseState("Bonus").Entering -= HideButton;
			_stateMachine.GetResponseState("FreeSpinRecovery").Entered -= HideButton;
			_stateMachine.GetResponseState("FreeSpin").Entered -= HideButton;
			base.Unsubscribe();
		}

		private void ShowButton()
		{
			SetButtonVisible(true);
		}

		private void HideButton()
		{
			SetButtonVisible(false);
		}
	}
}

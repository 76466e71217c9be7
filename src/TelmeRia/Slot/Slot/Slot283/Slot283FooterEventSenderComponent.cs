/*
 * Sends the footer win message through the base component, but holds it back in two cases. When
 * the Bonus state has just exited, one message is dropped and the flag is cleared. While the
 * IsFreeSpinsEnd condition is satisfied, the message is also withheld.
 */
using System;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot283
{
	internal class Slot283FooterEventSenderComponent : FooterEventSenderComponent
	{
		private readonly IGameStateMachine<SpinResponse> _stateMachine;

		private bool _isBonusEnded;

		private readonly ICondition _endFreeSpinsCondition;

		public Slot283FooterEventSenderComponent(IGameStateMachine<SpinResponse> stateMachine, IConditionProvider conditionProvider)
		{
			_stateMachine = stateMachine;
			// This is looked up once, by the same name the condition registrar uses.
			_endFreeSpinsCondition = conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd");
		}

		public override void Subscribe()
		{
			base.Subscribe();
			_stateMachine.GetResponseState("Bonus").Exited += OnBonusExited;
		}

		public override void Unsubscribe()
		{
			_stateMachine.GetResponseState("Bonus").Exited -= OnBonusExited;
			base.Unsubscribe();
		}

		protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
		{
			// The flag swallows exactly one win message after each bonus exit, then resets.
			if (_isBonusEnded)
			{
				_isBonusEnded = false;
			}
			else if (!_endFreeSpinsCondition.IsSatisfied())
			{
				base.SendWinMessage(current, previous);
			}
		}

		private void OnBonusExited()
		{
			_isBonusEnded = true;
		}
	}
}

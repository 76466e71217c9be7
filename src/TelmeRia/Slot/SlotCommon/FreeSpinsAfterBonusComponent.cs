/*
 * Turns a FreeSpinWin message into a free-spin start by rewriting the bonus game's current
 * response in place and passing it back to the state machine.
 */
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Core;
using TelmeRia.Slot.Events.BonusEndEvents;

namespace TelmeRia.Slot.SlotCommon
{
	internal class FreeSpinsAfterBonusComponent : ListenerSlotComponent, IListener<FreeSpinWin>
	{
		public void Handle(FreeSpinWin message)
		{
			SpinResponse response = GameStateMachine.Bonus.CurrentResponse;
			response.FreeSpins = new FreeSpin { Count = message.FreeSpinCount };
			response.IsBonus = false;
			response.IsScatter = true;
			// Set to zero, so the rewritten response carries no win amount of its own.
			response.WinAmount = 0L;
			GameStateMachine.DoStart(response);
		}
	}
}

/*
 * Keeps the jackpot tooltip from being enabled while the slot is locked for a jackpot: SlotLock
 * holds the enable action and SlotUnlock releases it.
 */
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using Monosyne.Scene.V3;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot167.Jackpot
{
	internal class Slot167JackpotTooltipComponent : Slot137JackpotTooltipComponent, IListener<Slot167Events.SlotLock>, IListener<Slot167Events.SlotUnlock>
	{
		public Slot167JackpotTooltipComponent()
			: base(null)
		{
		}

		/// <summary>
		/// Left empty, so no denomination is written into the tooltip.
		/// </summary>
		protected override void SetTooltipDenomination(AbstractNode tooltip)
		{
		}

		public void Handle(Slot167Events.SlotLock message)
		{
			_enableAction.Hold();
		}

		public void Handle(Slot167Events.SlotUnlock message)
		{
			_enableAction.Release();
		}
	}
}

/*
 * Footer for this slot, built on the game-state-machine footer. SlotLock and SlotUnlock messages
 * disable and re-enable its spin-stop footer. The footer is captured when CreateFooter runs, so
 * both handlers depend on that call happening before either message arrives.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot167
{
    internal class Slot167FooterComponent : FooterWithGameStateMachine<Slot167SpinStopFooter>,
        IListener<Slot167Events.SlotLock>,
        IListener<Slot167Events.SlotUnlock>
    {
        private Slot167SpinStopFooter _spinStopFooter;

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The cast expects the base method to create a Slot167SpinStopFooter, matching the
            // generic argument; any other type throws here.
            return _spinStopFooter = (Slot167SpinStopFooter)base.CreateFooter(context, footerScene);
        }

        protected override int GetFreeSpinsStartCount(Base message)
        {
            return (int)message.FreeSpinsAmount;
        }

        public void Handle(Slot167Events.SlotLock message)
        {
            _spinStopFooter.SetFooterEnable(false);
        }

        public void Handle(Slot167Events.SlotUnlock message)
        {
            _spinStopFooter.SetFooterEnable(true);
        }
    }
}

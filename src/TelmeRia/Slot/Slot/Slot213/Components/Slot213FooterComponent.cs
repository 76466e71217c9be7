/*
 * Shows Slot213 wins in the footer, including the free-spin amount, from Slot213WinEvent instead
 * of the generic win event. It registers itself with the event aggregator on Subscribe and removes
 * itself first on Unsubscribe.
 */
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot213.Events;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    internal class Slot213FooterComponent : FooterWithGameStateMachine<FooterWithChangeBetRequest>, IListener<Slot213WinEvent>
    {       
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// Left empty so the generic win message does not also update the footer.
        /// </summary>
        public override void Handle(SlotEvents.Win message)
        {
        }

        public void Handle(Slot213WinEvent message)
        {
            _footer.SetWin(message.WinAmount, (long)message.FreeSpinsAmount);
        }
    }
}

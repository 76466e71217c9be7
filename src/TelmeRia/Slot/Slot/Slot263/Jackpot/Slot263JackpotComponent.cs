/*
 * Ties the jackpot display to the component lifecycle: initializing makes the controller build its
 * items, and each BetChanged message makes the controller recompute the shown values.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BetEvents;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot263.Jackpot
{
    internal class Slot263JackpotComponent :
        ListenerSlotComponent,
        IListener<BetChanged>
    {
        private readonly ISlot263JackpotController _controller;

        public Slot263JackpotComponent(ISlot263JackpotController controller)
        {
            _controller = controller;
        }

        public override void Initialize()
        {
            base.Initialize();
            
            // The controller's Update iterates items created here, so a BetChanged must not be
            // handled before this runs.
            _controller.Initialize();
        }

        public void Handle(BetChanged message)
        {
            _controller.Update();
        }
    }
}

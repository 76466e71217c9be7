/*
 * Switches the machine background to its respin variant whenever a respin Start message arrives,
 * on top of the base component's regular and free-spin switching, whose default background ids it
 * keeps.
 */
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.RespinEvents;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot197.Respins
{
    public class Slot197CustomBackgroundComponent : CustomBackgroundComponent, IListener<Start>
    {
        public Slot197CustomBackgroundComponent(string backgroundId = "background",
            string regularBackground = "default",
            string freeSpinBackground = "fs",
            string respinBackground = "respin")
            : base(backgroundId, regularBackground, freeSpinBackground, respinBackground)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Registers for Start only after the base subscription; Unsubscribe undoes the two
            // steps in reverse order.
            MachineEnvironment.EventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public void Handle(Start message)
        {
            ShowRespinBackground();
        }
    }
}

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// A slot component that hears the machine's events: it is a listener of the event aggregator
    /// from Subscribe to Unsubscribe, and receives the messages of every IListener it implements.
    /// </summary>
    public class ListenerSlotComponent : SlotComponent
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
    }
}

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

        /// <summary>Names the messages a subclass hears; the aggregator holds the component once, so after Subscribe this adds nothing.</summary>
        protected void AddListeners<T1, T2, T3>() => MachineEnvironment.EventAggregator.AddListener(this);

        /// <summary>Stops the messages; the component hears none of its IListener messages until it is added again.</summary>
        protected void RemoveListeners<T1, T2, T3>() => MachineEnvironment.EventAggregator.RemoveListener(this);
    }
}

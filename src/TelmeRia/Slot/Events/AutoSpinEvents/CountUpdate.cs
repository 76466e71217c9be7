namespace TelmeRia.Slot.Events.AutoSpinEvents
{
    /// <summary>
    /// The number of autospins left changed.
    /// </summary>
    public class CountUpdate
    {
        public int Count { get; }

        public CountUpdate(int count)
        {
            Count = count;
        }
    }
}

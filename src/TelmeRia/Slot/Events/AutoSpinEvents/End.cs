namespace TelmeRia.Slot.Events.AutoSpinEvents
{
    /// <summary>
    /// Autospin ends; Count is the number of spins left, 0 when it ran out or was stopped.
    /// </summary>
    public class End
    {
        public int Count { get; }

        public End(int count = 0)
        {
            Count = count;
        }
    }
}

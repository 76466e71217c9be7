namespace TelmeRia.Slot.Events.AutoSpinEvents
{
    /// <summary>
    /// Autospin starts for Count spins.
    /// </summary>
    public class Start
    {
        public int Count { get; }

        public Start(int count)
        {
            Count = count;
        }
    }
}

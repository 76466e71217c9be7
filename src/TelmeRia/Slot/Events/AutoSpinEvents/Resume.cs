namespace TelmeRia.Slot.Events.AutoSpinEvents
{
    /// <summary>
    /// Autospin resumes with Count spins left.
    /// </summary>
    public class Resume
    {
        public int Count { get; }

        public Resume(int count)
        {
            Count = count;
        }
    }
}

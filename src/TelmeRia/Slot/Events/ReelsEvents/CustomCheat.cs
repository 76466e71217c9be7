namespace TelmeRia.Slot.Events.ReelsEvents
{
    /// <summary>
    /// The custom cheat panel was opened (IsActive) or closed.
    /// </summary>
    public class CustomCheat
    {
        public bool IsActive { get; set; }
    }
}

namespace TelmeRia.Slot.Slot.Slot269.Events
{
    /// <summary>
    /// The respins' end animation has finished (the footer may go back to idle).
    /// </summary>
    public class ReSpinEndAnimationCompleted
    {
    }
}

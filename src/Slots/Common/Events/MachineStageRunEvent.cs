namespace Slots.Common.Events
{
    /// <summary>
    /// Sent when a slot machine's stage has started running.
    /// </summary>
    public class MachineStageRunEvent
    {
    }
}

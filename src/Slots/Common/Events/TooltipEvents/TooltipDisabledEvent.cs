namespace Slots.Common.Events.TooltipEvents
{
    /// <summary>
    /// Sent when a promotion tooltip is turned off.
    /// </summary>
    public class TooltipDisabledEvent
    {
    }
}

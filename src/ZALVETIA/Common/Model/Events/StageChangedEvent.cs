/*
 * Event message with no data; the event type alone is the signal.
 */
namespace ZALVETIA.Common.Model.Events
{
    public class StageChangedEvent
    {
    }
}

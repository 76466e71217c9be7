/*
 * Four empty internal event classes, each signaling by its type alone.
 */
namespace TelmeRia.Slot.Slot.Slot199
{
    internal class IconsTransformationFinishedEvent
    {
    }

    internal class AdditionalLineReceivedEvent
    {
    }
    
    internal class MagicAppliedEvent
    {
    }
    
    internal class ClearReSpinsReelsEvent
    {
    }
}

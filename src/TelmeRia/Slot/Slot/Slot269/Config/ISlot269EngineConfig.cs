/*
 * Config holding one settable int: the regular engine index.
 */
namespace TelmeRia.Slot.Slot.Slot269.Config
{
    public interface ISlot269EngineConfig
    {
        int RegularEngineIndex { get; set; }
    }
}

/*
 * Single flag telling whether the good fortune feature is active.
 */
namespace TelmeRia.Slot.Slot.Slot269.Fortune
{
    public interface ISlot269GoodFortuneDataProvider
    {
        bool IsFeatureActive { get; }
    }
}

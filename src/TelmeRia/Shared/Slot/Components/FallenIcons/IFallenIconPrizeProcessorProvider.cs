/*
 * Picks the prize processor for a given integer prize type.
 */
namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
    public interface IFallenIconPrizeProcessorProvider
    {
        IFallenIconPrizeProcessor GetProcessor(int prizeType);
    }
}

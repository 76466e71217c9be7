/*
 * Contract that supplies StickyIconsByBetModel data on demand.
 */
namespace TelmeRia.Shared.Slot.StickyIcons
{
    public interface IStickyIconsByBetDataProvider
    {
        StickyIconsByBetModel GetData();
    }
}

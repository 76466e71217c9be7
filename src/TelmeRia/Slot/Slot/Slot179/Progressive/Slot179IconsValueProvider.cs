/*
 * Reuses the Slot137 value provider, reading prices from progress_txt nodes and showing them
 * without a prefix.
 */
using TelmeRia.Slot.Slot.Slot137;

namespace TelmeRia.Slot.Slot.Slot179.Progressive
{
    class Slot179IconsValueProvider : Slot137IconsValueProvider
    {
        protected override string PriceTextName => "progress_txt";
        protected override string PricePrefix => string.Empty;
    }
}

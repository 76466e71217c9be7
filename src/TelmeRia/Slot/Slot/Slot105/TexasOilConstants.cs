/*
 * Icon index constants shared by the TexasOil icon enumerator and the TexasOil slot parameters.
 */
namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilConstants
    {
        public const int WILD_ICON_INDEX = 2;

        public const int ICON_OFFSET = 8;

        public const int MAX_ORIGINAL_ICON_INDEX = 10;

        public const int FEATURED_WILD_ICON_INDEX = 19;
    }
}

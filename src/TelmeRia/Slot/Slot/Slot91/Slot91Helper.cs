/*
 * Holds Slot91 constants for wild icon ids, substitute wild ids, the wild reel number and a delay
 * after a wild spin.
 */
namespace TelmeRia.Slot.Slot.Slot91;

static class Slot91Helper
{
    public const int WILD_ICON_ID = 2;
    public const int WILD_ICONS_START_ID = 13;

    /// <summary>
    /// The four substitute ids run consecutively from 17 to 20.
    /// </summary>
    public const int SUBSTITUTE_WILD_ICON_ID1 = 17;
    public const int SUBSTITUTE_WILD_ICON_ID2 = 18;
    public const int SUBSTITUTE_WILD_ICON_ID3 = 19;
    public const int SUBSTITUTE_WILD_ICON_ID4 = 20;
    public const int SUBSTITUTE_WILD_ICON_STEP = 4;

    public const int WILD_REEL_NUMBER = 4;
    public const int AFTER_WILD_SPIN_DELAY = 2000;
}

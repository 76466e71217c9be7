/*
 * Treats icon ids 34 through 43 inclusive as random-wild icons and replaces any of them with icon
 * id 2.
 */
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.Slot.Slot178;

namespace TelmeRia.Slot.Slot.Slot178.Animation
{
    internal class Slot178IconReplaceRule : IIconReplaceRule
    {
        public bool IsRandomWildIcon(int iconId)
        {
            return iconId >= 34 && iconId <= 43;
        }

        public int GetReplacedWildIcon(int iconId)
        {
            return 2;
        }
    }
}

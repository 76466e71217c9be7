using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot272
{
    /// <summary>
    /// Icon prices of the game's paytable, which the start of the game brings.
    /// </summary>
    public static class Slot272StartGameResponseExtensions
    {
        /// <summary>
        /// The icon's first prize (a price per unit of bet), 0 for an icon the paytable lacks, as
        /// DenominationHelper.GetIconPrice reads it.
        /// </summary>
        public static int GetIconPrice(this StartGameResponse response, int iconId)
        {
            return response.Paytable != null && response.Paytable.TryGetValue(iconId, out var item)
                ? item.Prizes.FirstOrDefault()
                : 0;
        }
    }
}

/*
 * Maps landing icon types to icon ids. By default, BonusGame uses ids 33 to 37 and FreeGames uses
 * ids 43 to 47.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot270.Configs
{
    public class Slot270LandingIconsConfig : ILandingIconsConfig
    {
        public IDictionary<LandingIconType, IList<int>> LandingIcons { get; set; } =
            new Dictionary<LandingIconType, IList<int>>
            {
                {LandingIconType.BonusGame, new List<int>{33, 34, 35, 36, 37}}, // BonusIcons
                {LandingIconType.FreeGames, new List<int>{43, 44, 45, 46, 47}}, // FsIcons
            };
    }
}

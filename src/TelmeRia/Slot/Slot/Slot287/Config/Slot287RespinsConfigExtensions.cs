using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot242.Sticky;

namespace TelmeRia.Slot.Slot.Slot287.Config
{
    /// <summary>
    /// Slot287's counterpart of Slot242Helper.GetBankPigIcons: its bank icons are the emeralds,
    /// green, black and giant, as Slot287BankIconController.IsBankPigIcon tells them.
    /// </summary>
    public static class Slot287RespinsConfigExtensions
    {
        public static List<Slot242StickedIcon> GetBankPigIcons(this Slot287RespinsConfig config, List<Slot242StickedIcon> icons)
        {
            var ranges = new[] { config.GreenEmeraldIcons, config.BlackEmeraldIcons, config.GiantGreenEmeraldIcons, config.GiantBlackEmeraldIcons };
            return icons.Where(x => ranges.Any(r => r.Item1.Contains(x.Icon.DrawableIndex))).ToList();
        }
    }
}

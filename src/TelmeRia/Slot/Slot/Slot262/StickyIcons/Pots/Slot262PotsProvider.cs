/*
 * Checks whether an icon id belongs to the single pot group or to any configured jackpot group,
 * and maps such an id to the name the sticky loader uses to pick the icon's scene.
 */
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using System;
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.Pots
{
    internal class Slot262PotsProvider : ISlot262PotsProvider
    {
        private readonly ISlot262PotsConfig _config;
        private readonly List<Tuple<Range, string>> _allJackpots = new List<Tuple<Range, string>>();

        public Slot262PotsProvider(ISlot262PotsConfig config)
        {
            _config = config;
            _allJackpots = config.AllJackpots;
        }

        public bool IsPotIcon(int iconId)
        {
            return _config.PotIconIds.Item1.Contains(iconId);
        }

        public bool IsJackpotIcon(int iconId)
        {
            return _allJackpots.Any(x => x.Item1.Contains(iconId));
        }

        public bool IsPotOrJackpotIcon(int iconId)
        {
            return IsPotIcon(iconId) || IsJackpotIcon(iconId);
        }

        public string GetPotName(int iconId)
        {
            if (_config.PotIconIds.Item1.Contains(iconId))
            {
                return _config.PotIconIds.Item2;
            }

            throw new InvalidOperationException($"There is no pot icon with id: {iconId}!");
        }

        public string GetJackpotName(int iconId)
        {
            try
            {
                // First throws when no range holds the id, and that error is rethrown as
                // InvalidOperationException with the id in the message; when ranges overlap, the
                // earliest list entry wins.
                return _allJackpots.First(x => x.Item1.Contains(iconId)).Item2;
            }
            catch (Exception)
            {
                throw new InvalidOperationException($"There is no jackpot icon with id: {iconId}!");
            }
        }

        public string GetPotOrJackpotFileName(int iconId)
        {
            // A pot id returns the pot name unchanged; any other id gets its jackpot name plus the
            // GoldenPot suffix, so a jackpot named X gives XGoldenPot, and an id in neither group
            // throws.
            return IsPotIcon(iconId) ? GetPotName(iconId) : GetJackpotName(iconId) + "GoldenPot";
        }
    }
}

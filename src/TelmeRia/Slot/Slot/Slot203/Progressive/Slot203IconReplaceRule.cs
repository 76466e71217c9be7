/*
 * Maps symbol ids to wild ids for gift wild replacement using config lists: a symbol qualifies if
 * any group in GiftsProgressiveWildIconsIds contains it, and its replacement is the entry of
 * GiftsProgressiveWildIconsReplaceIds at that group's index.
 */
using System.Linq;
using TelmeRia.Slot.Slot.Slot142.RandomWild;
using TelmeRia.Slot.SlotCommon.Slot203;

#nullable disable
namespace TelmeRia.Slot.Slot.Slot203.Progressive;

public class Slot203IconReplaceRule : IIconReplaceRule
{
    private readonly Slot203Config _config;
    private readonly Slot203Helper _slotHelper;

    public Slot203IconReplaceRule(Slot203Config config, Slot203Helper slotHelper)
    {
        _config = config;
        _slotHelper = slotHelper;
    }

    public bool IsRandomWildIcon(int iconId)
    {
        return _config.FreeSpins.GiftsProgressiveWildIconsIds.Any(x => x.Contains(iconId));
    }

    public int GetReplacedWildIcon(int iconId)
    {
        var index = _slotHelper.GetWildIconIndex(_config.FreeSpins.GiftsProgressiveWildIconsIds, iconId);

        // When the helper returns WrongIconIndex, the first replacement id is used.
        return index == _slotHelper.WrongIconIndex 
            ? _config.FreeSpins.GiftsProgressiveWildIconsReplaceIds[0] 
            : _config.FreeSpins.GiftsProgressiveWildIconsReplaceIds[index];
    }
}

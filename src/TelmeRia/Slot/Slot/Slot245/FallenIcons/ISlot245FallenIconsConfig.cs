/*
 * Holds the fallen icon settings: the empty icon id, special icon ids, icon ids per fallen icon
 * type, state ids per icon, and a lookup of an icon's prize type.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.Components.FallenIcons;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons {
    public interface ISlot245FallenIconsConfig {
        int EmptyIconId { get; }
        IList<int> SpecialFallenIconIds { get; }
        IDictionary<FallenIconType, IList<int>> FallenIconsPrizeTypes { get; }
        IDictionary<int, IList<int>> FallenIconsStateIds { get; }
        int GetIconPrizeType(int iconId);
    }
}

/*
 * Maps fallen icon ids to icon indexes.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons {
    public interface IFallenIconsProvider {
        IList<IconIndex> GetIcons(IList<int> fallenIconsId);
    }
}

/*
 * Declares async loading of Slot292 sticky icon controls of type T from icon draw indices.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace TelmeRia.Slot.Slot.Slot292.StickyIcons;

public interface ISlot292StickyIconsLoader
{
    Task<List<T>> LoadStickyIconsAsync<T>(IList<int> iconDrawIndexList) where T : Slot292StickyIconUiControl;
}

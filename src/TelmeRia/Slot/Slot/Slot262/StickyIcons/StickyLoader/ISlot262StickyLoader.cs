/*
 * Loads sticky objects for given icon indices asynchronously, typed by a sticky icon UI control
 * subclass.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot262.StickyIcons.StickyLoader
{
    internal interface ISlot262StickyLoader
    {
        Task<List<Slot262StickedIcon>> LoadStickyObjectsAsync<T>(IList<IconIndex> icons) where T : Slot262StickyIconUiControl;
    }
}

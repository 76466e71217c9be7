using System.Linq;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot66
{
    /// <summary>
    /// The selector popup's result for this machine.
    /// </summary>
    public static class Slot66ScatterSelectorPopupExtensions
    {
        /// <summary>
        /// Every button shows the scatter the server put behind it, in the order of the response's scatter infos:
        /// the picked one plays its win, the others dim.
        /// </summary>
        public static void ShowResultForAllButtons(this Slot66ScatterSelectorPopup popup, ScatterResponse responseScatter, int id)
        {
            popup.ShowResult(responseScatter.ScatterInfos.Select(info => info.Id).ToArray(), id);
        }
    }
}

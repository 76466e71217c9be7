/*
 * Decides through a boolean check whether one icon index passes.
 */
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Slot.Slot214.Progress {
    interface IIconFilter {
        bool Check(IconIndex icon);
    }
}

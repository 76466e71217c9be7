using TelmeRia.Slot.Slot.Slot177.BigMegaWin;

namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// The big win of slot 178: Slot177's, not shown on a spin with a scatter, whose Mighty Cash popup shows the
    /// win, as Slot178MegaWinComponent.
    /// </summary>
    internal class Slot178BigWinComponent : Slot177BigWinComponent
    {
    }
}

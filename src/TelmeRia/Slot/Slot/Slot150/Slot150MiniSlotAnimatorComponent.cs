using TelmeRia.Slot.Slot.Slot118;

namespace TelmeRia.Slot.Slot.Slot150
{
    /// <summary>
    /// Slot150's mini-slot effects: slot 118's animator, which its spin animations call for the
    /// mini-slot wins (GetMiniSlotWinningAction) and its switcher for opening and closing them.
    /// </summary>
    internal class Slot150MiniSlotAnimatorComponent : Slot118MiniSlotAnimator
    {
    }
}

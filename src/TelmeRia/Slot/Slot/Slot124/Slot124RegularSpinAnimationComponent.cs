using TelmeRia.Slot.Actions.Lines.Animations;

namespace TelmeRia.Slot.Slot.Slot124
{
    /// <summary>
    /// Regular-spin animation of Slot124; Slot148 derives from it to change the slot stop action.
    /// </summary>
    public class Slot124RegularSpinAnimationComponent : RegularSpinAnimationComponent
    {
    }
}

/*
 * Free-spins animation whose entry step is an empty interval action, so entering free spins plays
 * nothing here.
 */
using TelmeRia.Slot.Actions.Lines.Animations;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot124
{

    internal class Slot124FreeSpinAnimationComponent : FreeSpinAnimationComponent
    {
        protected override AbstractIntervalAction GetBeginFreeSpinsEnterAction()
        {
            return new EmptyIntervalAction();
        }
    }
}

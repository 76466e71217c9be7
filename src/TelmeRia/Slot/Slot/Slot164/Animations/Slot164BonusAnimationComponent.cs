/*
 * Bonus animation component for this slot whose bonus animation is an empty interval action, so no
 * bonus animation plays.
 */
using Monosyne.Actions.Interval;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine.Actions.Lines;

namespace TelmeRia.Slot.Slot.Slot164.Animations
{
    internal class Slot164BonusAnimationComponent : MultiEngineBonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            return new EmptyIntervalAction();
        }
    }
}

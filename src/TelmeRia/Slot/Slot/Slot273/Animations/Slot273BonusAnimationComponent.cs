/*
 * Turns off the bonus animation for this slot: the multi-engine scale bonus hook is overridden to
 * return an empty interval action, so that step plays nothing.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Scale;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V2;

namespace TelmeRia.Slot.Slot.Slot273.Animations
{
    internal class Slot273BonusAnimationComponent : MultiEngineScaleBonusAnimationComponent
    {
        protected override AbstractIntervalAction CreateBonusAnimation(SpinResponse response)
        {
            return new EmptyIntervalAction();
        }
    }
}

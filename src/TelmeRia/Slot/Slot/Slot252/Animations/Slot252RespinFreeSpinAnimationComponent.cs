/*
 * Reuses the multi-engine respin animation component from Slot218. Through the Slot252 action
 * provider interface, it exposes the action that starts respins, which is built from the current
 * response.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot218;
using Monosyne.Actions.Interval;
using Monosyne.Actions.Interval.Composites;
using Monosyne.Actions.Nodes;


namespace TelmeRia.Slot.Slot.Slot252.Animations
{
    internal class Slot252RespinFreeSpinAnimationComponent : Slot218MultiEngineRespinFreeSpinAnimationComponent, ISlot252SlotActionProvider
    {
        public Slot252RespinFreeSpinAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        public AbstractIntervalAction GetStartRespinAction()
        {
            return RespinsToMakeRequestAnimation(CurrentResponse);
        }
    }
}

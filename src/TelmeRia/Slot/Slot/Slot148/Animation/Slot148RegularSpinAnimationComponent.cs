/*
 * Keeps the regular spin animation of the Slot124 component but builds its reel stop from
 * BaseSlot134SlotStopAction, fed with the response's view reels, the regular spin config, the
 * anticipation config and the regular sound model.
 */
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot124;
using TelmeRia.Slot.Slot.Slot134.Animation;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot148.Animation
{
    // ReSharper disable once UnusedType.Global
    internal class Slot148RegularSpinAnimationComponent : Slot124RegularSpinAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // FirstOrDefault passes null when no anticipator activator is registered.
            return new BaseSlot134SlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels,
                GetRegularSpinConfig(), MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),
                MachineEnvironment.AnticipatorActivator.FirstOrDefault());
        }
    }
}

/*
 * Builds the scatter animation's reel stop from BaseSlot134SlotStopAction, fed with the response's
 * view reels, the regular spin config, the anticipation config, the regular sound model and the
 * first anticipator activator.
 */
using System.Linq;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Actions.Lines.Animations;
using TelmeRia.Slot.Slot.Slot134.Animation;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot148.Animation
{
    // ReSharper disable once ClassNeverInstantiated.Global
    internal class Slot148ScatterAnimationComponent:ScatterAnimationComponent
    {
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            // FirstOrDefault passes null when no anticipator activator is registered.
            return new BaseSlot134SlotStopAction(MachineEnvironment.ReelEngine, response.ViewReels,GetRegularSpinConfig(),MachineEnvironment.GameConfig.AnticipationConfig, GetRegularSoundModel(),MachineEnvironment.AnticipatorActivator.FirstOrDefault()); 
        }
    }
}

/*
 * Stop action for Slot112 reels. Every reel stops with the configured spin stop delay, both flags
 * false and a zero-length empty interval action.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot112
{
    internal class Slot112SlotStopAction : SlotStopAction
    {
        internal Slot112SlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
        }

        protected override ReelStopParams CollectParams(int reel)
        {
            // The reel argument is unused, so every reel gets identical stop parameters.
            return new ReelStopParams(SpinConfig.SpinStopDelay, false, false, new EmptyIntervalAction(0));
        }
    }
}

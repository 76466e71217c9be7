using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;

namespace TelmeRia.Slot.Actions
{
    /// <summary>
    /// Builds the stop of a whole slot in the order SlotStopAction keeps: the reel stop sound, the
    /// reels' own stop steps, the wait for the slot, then the slot stop sounds.
    /// </summary>
    public class SlotStopActionBuilder : ActionBuilder<SlotStopActionBuilder>
    {
        private readonly IReelEngine _engine;
        private readonly IReelSoundModel _sounds;

        public SlotStopActionBuilder(IReelEngine engine, IReelSoundModel sounds, BuildType buildType = BuildType.Standalone)
            : base(buildType)
        {
            _engine = engine;
            _sounds = sounds;
        }

        public SlotStopActionBuilder AddReelStopSound()
        {
            return AddCustom(new ReelStopSoundAction(_engine, _sounds.GetStopReelSound()));
        }

        /// <summary>
        /// Asks buildReel for the steps of each reel, from the first reel to the last; the reels'
        /// actions are joined by buildType.
        /// </summary>
        public SlotStopActionBuilder AddReelStopAction(Action<SingleReelStopActionBuilder, int> buildReel, BuildType buildType = BuildType.Standalone)
        {
            var reelActions = new List<Monosyne.Actions.Interval.AbstractIntervalAction>();
            for (int reel = 0; reel < _engine.ReelConfig.ReelCount; reel++)
            {
                var reelBuilder = new SingleReelStopActionBuilder(_engine, reel);
                buildReel(reelBuilder, reel);
                reelActions.Add(reelBuilder.Build());
            }
            return AddCustom(Join(reelActions, buildType));
        }

        public SlotStopActionBuilder AddWaitSlotStop()
        {
            return AddCustom(new WaitForSlotStop(_engine));
        }

        public SlotStopActionBuilder AddWaitSlotStopIf(Func<bool> condition)
        {
            return AddCustomIf(new WaitForSlotStop(_engine), condition);
        }

        /// <summary>
        /// Stops the acceleration sound once the slot has stopped.
        /// </summary>
        public SlotStopActionBuilder AddSlotStopSound()
        {
            return AddCustom(new StopSoundAction(_sounds.GetReelAccelerationSound()));
        }

        /// <summary>
        /// Ends the spin sound.
        /// </summary>
        public SlotStopActionBuilder AddFadeSlotStopSound()
        {
            return AddCustom(new FadeStopSoundAction(_sounds.GetStartSpinSound()));
        }
    }
}

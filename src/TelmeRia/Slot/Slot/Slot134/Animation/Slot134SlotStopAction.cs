/*
 * Wraps the base reel stop with jackpot timing read from Slot134Config and checked by
 * IBaseJackpotHelper against the view reels. Build asks the base for the whole stop and, when the
 * last reel shows a jackpot icon, appends an empty wait. CreateReelStopAction swaps a reel's delay
 * before the base builds that reel's stop.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot134.Animation
{
    /// <summary>
    /// The machine's reel stop with its jackpot timing: a reel after one that shows a jackpot icon
    /// waits JackpotAnticipationReelStopDelay instead of its own delay, and a jackpot icon on the
    /// last reel holds the stop SlotAfterStopDelay milliseconds longer.
    /// </summary>
    internal class Slot134SlotStopAction : BaseSlot134SlotStopAction
    {
        private readonly Slot134Config _slotConfig;
        private readonly IBaseJackpotHelper _jackpotHelper;

        public Slot134SlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            Slot134Config slotConfig,
            IBaseJackpotHelper jackpotHelper)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            _slotConfig = slotConfig;
            _jackpotHelper = jackpotHelper;
        }

        protected override AbstractIntervalAction Build()
        {
            var stop = base.Build();
            // With no jackpot icon on the last reel, the base stop is returned unchanged and no
            // wait is added.
            if (!_jackpotHelper.IsJackpotIconOnLastReel(ViewReels))
            {
                return stop;
            }

            // The wait starts only after the whole stop finishes. For example, a
            // SlotAfterStopDelay of 500 holds the stop half a second longer, since the value is
            // set as DurationInMilliseconds.
            return new SeriesAction(new List<AbstractIntervalAction>
            {
                stop,
                new EmptyIntervalAction(0f) { DurationInMilliseconds = _slotConfig.SlotAfterStopDelay }
            });
        }

        protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            // Reel 0 has no reel before it, so it always keeps its own delay. For reel 2, the
            // check looks at reel 1. The parameters object is changed in place before the base
            // uses it.
            if (reel != 0 && _jackpotHelper.IsJackpotIconOnReel(ViewReels, reel - 1))
            {
                parameters.Delay = _slotConfig.JackpotAnticipationReelStopDelay;
            }

            return base.CreateReelStopAction(reel, parameters);
        }
    }
}

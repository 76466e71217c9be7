/*
 * Stops the reels in strict sequence, adding a longer pause after any reel that has a landing
 * delay. Engine index 0 is fixed in the base call, and the base spin-stop delay calculation is
 * replaced with nothing.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot159.Animation
{
    internal class Slot159SlotStopAction : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        private const int AdditionalDelay = 300;

        public Slot159SlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds,
                                                          IReelAnimationActivator anticipatorActivator, IList<ILandingAnimator> landingAnimators, bool isUseAnticipation, ISoundPlayerWrapper startAnticipationSound = null) : base(0,engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator,
            landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }

        protected override AbstractIntervalAction GetReelsStopAction()
        {
            var actions = new List<AbstractIntervalAction>();

            // Each reel's stop action is followed by its optional pause, so reel i + 1 starts
            // stopping only after reel i's stop and pause have finished.
            for (var i = 0; i < Engine.ReelConfig.ReelCount; i++)
            {
                var reelStopParams = ReelStopParamsList[i];
                actions.Add(CreateReelStopAction(i, reelStopParams));

                // The delay is looked up for the current engine index, which is 0 for this action.
                var landingDelay = GetLandingDelayForReel(_engineIndex, i);
                if (landingDelay > 0)
                {
                    // A delay of 500 becomes a pause of 800. A delay of 0 adds no pause, and the
                    // next reel follows at once.
                    actions.Add(new EmptyIntervalAction(landingDelay + AdditionalDelay));
                }
            }

            return new SeriesAction(actions);
        }

        /// <summary>
        /// The empty override means the base delay calculation is not run, so the spacing between
        /// reels comes from the series built above.
        /// </summary>
        protected override void CalculateSpinStopDelays()
        {
        }
    }
}

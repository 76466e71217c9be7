/*
 * Builds the full slot-stop sequence without anticipation. It starts the reel-stop sound and adds
 * one NonAnticipatorSingleReelStopAction per reel, whose delay is the spin config's stop delay
 * plus the largest landing delay the animators report for that reel. It then waits until the
 * engine reports every reel stopped, stops the acceleration sound and fades out the start-spin
 * sound. Subclasses can override CreateReelStopAction to change how each reel is stopped.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;

namespace TelmeRia.Slot.Slot.Slot129.NonAnticipator
{
    internal class NonAnticipatorSlotStopAction : BaseAction
    {
        protected ReelEngine Engine { get; private set; }
        protected List<List<int>> ViewReels { get; private set; }
        protected ISpinConfig SpinConfig { get; private set; }
        protected IReelSoundModel Sounds { get; private set; }
        private readonly IList<ILandingAnimator> _landingAnimators;

        internal NonAnticipatorSlotStopAction(
            ReelEngine engine, 
            List<List<int>> viewReels, 
            ISpinConfig spinConfig, 
            IReelSoundModel sounds, 
            IList<ILandingAnimator> landingAnimators)
        {
            Engine = engine;
            ViewReels = viewReels;
            SpinConfig = spinConfig;
            Sounds = sounds;
            _landingAnimators = landingAnimators;
        }

        protected override AbstractIntervalAction Build()
        {
            var actionList = new List<AbstractIntervalAction>();
            // Stop sound is the first item in the series, ahead of any reel stop.
            actionList.Add(new ReelStopSoundAction(Engine, Sounds.GetStopReelSound()));

            var iReel = 0;
            // One stop action per reel, indexed 0 to ReelCount - 1. ViewReels must hold at least
            // that many reel lists or the indexing in CreateReelStopAction throws.
            while (iReel < Engine.ReelConfig.ReelCount)
            {
                // Every reel gets the same base delay with both flags false and an empty result
                // action; only Delay is read by CreateReelStopAction.
                var parameters = new ReelStopParams(SpinConfig.SpinStopDelay, false, false, new EmptyIntervalAction());
                actionList.Add(CreateReelStopAction(iReel, parameters));
                ++iReel;
            }
            
            // Sounds are cut only after the engine confirms all reels have stopped.
            actionList.Add(new WaitForSlotStop(Engine));
            actionList.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
            actionList.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));

            return new SeriesAction(actionList);
        }

        protected virtual AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            // Example: SpinStopDelay 200 with animators reporting 0 and 150 for this reel gives a
            // delay of 350.
            var delay = parameters.Delay + GetLandingDelayForReel(reel);
            return new NonAnticipatorSingleReelStopAction(Engine, reel, ViewReels[reel], delay);
        }
        
        protected virtual ReelStopParams GetReelStopParams(int reel, int[] successAttempts)
        {
            var stopDelay = SpinConfig.SpinStopDelay;
            var reelDisableActions = new List<AbstractIntervalAction>();

            return new ReelStopParams(stopDelay, false, false, GetReelStopResultActions(reel, reelDisableActions));
        }

        private int GetLandingDelayForReel(int reelIndex)
        {
            // Takes the maximum over all animators, always passing 0 as the first argument. A null
            // or empty list yields 0, leaving only the config delay.
            return !_landingAnimators.IsNullOrEmpty() ? _landingAnimators.Max(x => x.GetDelayForReel(0, reelIndex)) : 0;
        }
        
        protected virtual AbstractIntervalAction GetReelStopResultActions(
            int reel, List<AbstractIntervalAction> disableActions)
        {
            AbstractIntervalAction resultActions = new EmptyIntervalAction();
            
            if (disableActions.Count > 0)
            {
                disableActions.Insert(0, new WaitForReelStop(Engine, reel));
                resultActions = new SeriesAction(disableActions);
            }

            return resultActions;
        }

        protected virtual bool ContainsOnReel(List<int> reel, int icon)
        {
            return reel.Contains(icon);
        }
    }
}

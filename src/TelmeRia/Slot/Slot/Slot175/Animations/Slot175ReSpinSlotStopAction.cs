/*
 * Stops the reels on the spin that opens a respin round, swapping respin and free-spin icons on
 * the feature row and sometimes replacing a reel's icons with nudged ones. The constructor
 * rewrites the feature row of every ViewReels column so the respin icon reads as the free-spin
 * icon, which is what anticipation counting sees. When each reel's stop action is built,
 * GetReelIcons copies that column, turns the free-spin icon back into the respin icon and, under
 * the response conditions it checks, passes the column to the nudging generator. Stop delays
 * include the longest landing delay among the landing animators. Anticipation is suppressed
 * whenever the previous response already had respins.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne;
using Monosyne.Extensions;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    internal class Slot175ReSpinSlotStopAction : SlotStopAction
    {
        private const int ReSpinSuccessLineId = 1;
        private const int FeatureLineId = 1;

        private readonly Slot175NudgingGenerator _nudgingGenerator;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private readonly SpinResponse _currentResponse;
        private readonly SpinResponse _previousResponse;

        public Slot175ReSpinSlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators,
            SpinResponse currentResponse,
            SpinResponse previousResponse,
            Slot175NudgingGenerator nudgingGenerator)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            _nudgingGenerator = nudgingGenerator;
            _landingAnimators = landingAnimators;
            _currentResponse = currentResponse;
            _previousResponse = previousResponse;

            // Runs after the fields are set, so every later read of ViewReels sees the rewritten
            // row.
            CorrectViewReels();
        }
        
        /// <summary>
        /// Only the FeatureLineId row changes; e.g. a column [7, ReSpinIconId, 3] becomes [7,
        /// FreeSpinIconId, 3].
        /// </summary>
        private void CorrectViewReels()
        {
            foreach (List<int> icons in ViewReels)
            {
                if (icons[FeatureLineId] == Slot175RegularResult.ReSpinIconId)
                {
                    icons[FeatureLineId] = Slot175RegularResult.FreeSpinIconId;
                }
            }
        }
        
        protected override AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            return new Slot175SingleReelStopAction(
                Engine,
                reel,
                GetReelIcons(reel),
                parameters.Delay,
                parameters.ShowAnticipator,
                AnticipationConfig,
                parameters.AddAccelerationFromNextReel,
                Sounds,
                AnticipatorActivator,
                Slot175RegularResult.FreeSpinIconId);
        }
        
        /// <summary>
        /// Works on a copy, so the corrected ViewReels stay as they are for anticipation. Because
        /// the free-spin icon is first turned back into the respin icon, the second check matches
        /// columns that had either icon on the feature row.
        /// </summary>
        private List<int> GetReelIcons(int reel)
        {
            var viewReels = new List<int>(ViewReels[reel]);
            if (viewReels[FeatureLineId] == Slot175RegularResult.FreeSpinIconId)
            {
                viewReels[FeatureLineId] = Slot175RegularResult.ReSpinIconId;
            }

            if (viewReels[FeatureLineId] == Slot175RegularResult.ReSpinIconId)
            {
                // Nudges when the current response has respins during free spins, or, outside free
                // spins, when both the current and previous responses have respins; otherwise the
                // column is returned as is.
                if (_currentResponse.FreeSpins.Count > 0 && _currentResponse.ReSpinCount > 0 ||
                    _currentResponse.FreeSpins.Count == 0 && _currentResponse.ReSpinCount > 0 && _previousResponse.ReSpinCount > 0)
                {
                    return _nudgingGenerator.Generate(viewReels, reel);    
                }
            }

            return viewReels;
        }
        
        protected override ReelStopParams CollectParams(int reel)
        {
            // Without anticipation, each reel gets the configured stop delay plus its landing
            // delay on engine index 0, with no anticipator and no acceleration.
            if (!SpinConfig.UseAnticipation)
            {
                return new ReelStopParams(
                    SpinConfig.SpinStopDelay + GetLandingDelayForReel(0, reel),
                    false,
                    false,
                    new EmptyIntervalAction());
            }

            return base.CollectParams(reel);
        }
        
        /// <summary>
        /// Adds the same landing delay used in CollectParams, so the anticipation path is shifted
        /// by the same amount.
        /// </summary>
        protected override int GetDelay(int reel)
        {
            return base.GetDelay(reel) + GetLandingDelayForReel(0, reel);
        }

        protected override bool CollectAnticipationParams(
            int reel, int index, int[] successAttempts, ref bool accelerate, ref bool showAnticipator)
        {
            // AllAttempts counts the reels looked at so far that are configured for this
            // anticipation entry.
            var hasReel = AnticipationConfig.AnticipationReels[index].Contains(reel);
            if (hasReel)
            {
                AllAttempts[index]++;   
            }

            var hasIcon = HasIcon(reel, index);
            int minIconsForWin = GetMinIconsForWin(index);
            
            // A locked entry counts as lost without evaluating IsLose.
            var isLose = IsLocked[index] == true || IsLose(
                             hasReel, hasIcon, index, reel, successAttempts);
            // Both flags turn on once the earlier reels hold one icon fewer than needed, e.g. 2
            // successes with MinIconsForWin 3; |= keeps a flag already set by another entry.
            accelerate |=
                isLose == false && successAttempts[index] >= minIconsForWin - 1;
            showAnticipator |=
                isLose == false && successAttempts[index] >= minIconsForWin - 1;

            // When the previous response had respins, both flags are cleared and true is returned,
            // so the entry is reported lost whatever the count.
            if (!IsNeedAnticipate())
            {
                accelerate = showAnticipator = false;
                return true;
            }
            
            return isLose;
        }

        private bool IsNeedAnticipate()
        {
            return _previousResponse.ReSpinCount <= 0;
        }
        
        /// <summary>
        /// Counts, for each anticipation entry, the earlier reels holding its icon, but only if the
        /// current reel is one of that entry's anticipation reels. For the free-spin icon, only
        /// reels with it on the feature row count.
        /// </summary>
        protected override int[] CalculateSuccessAttempts(int reel)
        {
            int[] successAttempts = new int[AnticipationConfig.AnticipationIcons.Length];

            for (int currentReel = 0; currentReel < reel; currentReel++)
            {
                for (int index = 0; index < AnticipationConfig.AnticipationIcons.Length; index++)
                {
                    if (AnticipationConfig.AnticipationReels[index].Contains(reel) &&
                        ViewReels[currentReel].Contains(AnticipationConfig.AnticipationIcons[index]))
                    {
                        if (AnticipationConfig.AnticipationIcons[index] != Slot175RegularResult.FreeSpinIconId ||
                            ViewReels[currentReel][FeatureLineId] == Slot175RegularResult.FreeSpinIconId)
                        {
                            IncrementSuccessAttempts(successAttempts, index, currentReel);
                        }
                    }
                }
            }

            return successAttempts;
        }
        
        protected virtual bool HasIcon(int reel, int index)
        {
            return ContainsOnReel(ViewReels[reel], AnticipationConfig.AnticipationIcons[index]);
        }

        protected override bool IsLose(
            bool hasReel, bool hasIcon, int index, int reel, int[] successAttempts)
        {
            // On the last reel the entry is lost unless this reel can add the final icon: with 3
            // needed and 2 successes, 2 + 1 < 3 is false, so it is not lost.
            if (Engine.ReelConfig.ReelCount - 1 == reel)
            {
                return successAttempts[index] + 1 < AnticipationConfig.MinIconsForWin[index];
            }

            // Otherwise it is lost when an icon on every remaining reel, this one included, still
            // cannot reach the minimum: 5 reels, reel 3, 0 successes and 3 needed gives 5 - 3 + 0
            // = 2 < 3, so it is lost.
            return Engine.ReelConfig.ReelCount - reel + successAttempts[index] < GetMinIconsForWin(index);
        }

        protected override int GetMinIconsForWin(int index)
        {
            if (Array.IndexOf(AnticipationConfig.MinIconsForWin, AnticipationConfig.MinIconsForWin[index]) == -1)
            {
                return AnticipationConfig.MinIconsForWin[0];
            }
            return AnticipationConfig.MinIconsForWin[index];
        }
        /// <summary>
        /// Takes the largest delay any landing animator reports for the reel, so the stop waits for
        /// the slowest landing; Max throws on an empty list.
        /// </summary>
        private int GetLandingDelayForReel(int engineIndex, int reelIndex)
        {
            return _landingAnimators.Max(x => x.GetDelayForReel(engineIndex, reelIndex));
        }
    }
}

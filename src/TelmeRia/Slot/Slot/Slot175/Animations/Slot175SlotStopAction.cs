/*
 * Stops the reels for regular and continuing respin spins in slot 175, nudging only reels that
 * gained a new sticky position in this response. The constructor compares the sticky indexes of
 * the current and previous responses and records the reel of each new one. GetReelIcons then
 * passes those reels' columns to the shared nudging generator while respins continue. Anticipation
 * counts free-spin icons only on the feature row and never shows the anticipator for the first
 * entry. It is switched off entirely when the previous response had respins.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne;
using Monosyne.Extensions;

namespace TelmeRia.Slot.Slot.Slot175.Animations
{
    internal class Slot175SlotStopAction : SlotStopAction
    {
        private const int ReSpinSuccessLineId = 1;
        
        private readonly Slot175NudgingGenerator _nudgingGenerator;
        private readonly SpinResponse _currentResponse;
        private readonly SpinResponse _previousResponse;
        
        /// <summary>
        /// Reels to nudge, filled once in the constructor; the same reel can appear more than once,
        /// which Contains handles.
        /// </summary>
        private readonly List<int> _nudgingReels = new List<int>(); 

        public Slot175SlotStopAction(
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            SpinResponse currentResponse,
            SpinResponse previousResponse,
            Slot175NudgingGenerator nudgingGenerator)
                : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            _nudgingGenerator = nudgingGenerator;
            _currentResponse = currentResponse;
            _previousResponse = previousResponse;
            
            CorrectViewReels();
        }

        private void CorrectViewReels()
        {
            // Only compares when both responses are in respins, so the first respin and non-respin
            // spins nudge nothing.
            if (_previousResponse.ReSpinCount > 0 && _currentResponse.ReSpinCount > 0)
            {
                foreach (int index in _currentResponse.StickyIndexes)
                {
                    if (!_previousResponse.StickyIndexes.Contains(index))
                    {
                        // The sticky index modulo the reel count gives its reel; e.g. with 5
                        // reels, index 7 maps to reel 2.
                        _nudgingReels.Add(index % Engine.ReelConfig.ReelCount);                            
                    }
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
        /// Returns a copy, so ViewReels stays as received; reels not listed are returned unchanged.
        /// </summary>
        private List<int> GetReelIcons(int reel)
        {
            List<int> viewReels = new List<int>(ViewReels[reel]);
            if (!_nudgingReels.Contains(reel))
            {
                return viewReels;
            }

            // Turning the free-spin icon into the respin icon lets the next check match either
            // icon.
            if (viewReels[ReSpinSuccessLineId] == Slot175RegularResult.FreeSpinIconId)
            {
                viewReels[ReSpinSuccessLineId] = Slot175RegularResult.ReSpinIconId;
            }

            if (viewReels[ReSpinSuccessLineId] == Slot175RegularResult.ReSpinIconId)
            {
                // The same respin condition that filled _nudgingReels is checked again before
                // nudging.
                if (_currentResponse.ReSpinCount > 0 && _previousResponse.ReSpinCount > 0)
                {
                    return _nudgingGenerator.Generate(viewReels, reel);    
                }
            }

            return viewReels;
        }

        /// <summary>
        /// Counts an earlier reel for an entry only when the current reel is in that entry's
        /// anticipation reels. The free-spin icon counts only on row ReSpinSuccessLineId; other
        /// icons count anywhere in the column.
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
                            ViewReels[currentReel][ReSpinSuccessLineId] == Slot175RegularResult.FreeSpinIconId)
                        {
                            IncrementSuccessAttempts(successAttempts, index, currentReel);
                        }
                    }
                }
            }

            return successAttempts;
        }

        protected override bool CollectAnticipationParams(
            int reel, int index, int[] successAttempts, ref bool accelerate, ref bool showAnticipator)
        {
            var hasReel = AnticipationConfig.AnticipationReels[index].Contains(reel);
            if (hasReel)
            {
                AllAttempts[index]++;
            }
            
            var hasIcon = ContainsOnReel(ViewReels[reel], AnticipationConfig.AnticipationIcons[index]);
            if (hasIcon)
            {
                // The current reel's own icon is added to the count before the loss and flag
                // checks.
                successAttempts[index]++;
            }

            var minIconsForWin = GetMinIconsForWin(index);
            var isLose = IsLocked[index] == true || IsLose(
                             hasReel, hasIcon, index, minIconsForWin, successAttempts);
            // Acceleration needs this reel's icon to bring the count to exactly one below the
            // minimum, while the anticipator needs only the icon and a live entry; e.g. with 3
            // needed, the reel that makes the count 2 turns on both.
            accelerate |=
                isLose == false && hasIcon && successAttempts[index] == minIconsForWin - 1;
            showAnticipator |=
                isLose == false && hasIcon;

            if (!IsNeedAnticipate())
            {
                accelerate = showAnticipator = false;
                return true;
            }

            // Entry 0 can still accelerate but never shows the anticipator.
            if (index == 0)
            {
                showAnticipator = false;
            }

            return isLose;
        }

        /// <summary>
        /// Anticipation is off for every spin that follows a response with respins.
        /// </summary>
        private bool IsNeedAnticipate()
        {
            if (_previousResponse.ReSpinCount > 0)
            {
                return false;
            }

            return true;
        }
    }
}

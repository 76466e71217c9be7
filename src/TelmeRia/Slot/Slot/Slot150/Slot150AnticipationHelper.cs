/*
 * Decides, reel by reel, whether each stopping reel should play anticipation, checking several
 * icon sets at once, and builds that reel's stop parameters. CollectAnticipatedReels stores the
 * visible reels first. CollectParams is then called for each reel and calls
 * DoesNextReelNeedToBeAnticipated. That method appends one flag array per call to the inherited
 * _reelAnticipationTriggered list. It sets a flag for every icon set whose icon count reaches one
 * below that set's win minimum. Those flags drive CurrentReelHasAnticipatedIcon, the next-reel
 * check and GetIconSetWithAnticipationIndex.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot118;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot150
{
    internal class Slot150AnticipationHelper : Slot118AnticipationHelper
    {
        /// <summary>
        /// Supplies the AnticipationIcons and MinIconsForWin arrays that GetMinIconsForWin reads.
        /// </summary>
        private readonly IAnticipationConfig _anticipationConfig;

        /// <summary>
        /// Set by CollectAnticipatedReels and read by GetIconsCountOnReel, so it must be filled
        /// before any count is taken; it is indexed first by reel, then by position.
        /// </summary>
        private List<List<int>> _viewReels;

        public Slot150AnticipationHelper(
            int reelCount,
            Slot118Config customGameConfig,
            IAnticipationConfig anticipationConfig)
            : base(reelCount, customGameConfig)
        {
            _anticipationConfig = anticipationConfig;
        }

        public override bool DoesNextReelNeedToBeAnticipated(int reel)
        {
            // One array per call, indexed by icon set. The ElementAt(reel) write below finds this
            // array only when calls come once per reel starting at reel 0, so that the list
            // position equals the reel number.
            _reelAnticipationTriggered.Add(new bool[_differentAnticipationIconCount]);

            var result = false;
            for (var setIndex = 0; setIndex < _differentAnticipationIconCount; setIndex++)
            {
                var currentIconCount = 0;
                var commonReelHasAnticipationIcons = _commonReelHasAnticipationIcons.ElementAt(setIndex);
                // The count includes the current reel but only reels listed for this set. For
                // example, with a win minimum of 3 and one set icon on each of reels 0 and 1, reel
                // 1 gives 2 >= 2 and is flagged if it is one of the set's reels.
                for (var i = 0; i <= reel; i++)
                {
                    // Reels past the end of this set's flag array are skipped instead of counted.
                    if (i >= commonReelHasAnticipationIcons.Length)
                    {
                        continue;
                    }

                    if (_mixedAnticipatedReels[setIndex].Contains(i))
                    {
                        currentIconCount += GetIconsCountOnReel(i, setIndex);
                    }
                }

                var haveAnticipation = currentIconCount >= GetMinIconsForWin(setIndex) - 1;
                // result becomes true if any set triggers, and every triggering set gets its own
                // flag for this reel.
                if (haveAnticipation && _mixedAnticipatedReels[setIndex].Contains(reel))
                {
                    _reelAnticipationTriggered.ElementAt(reel)[setIndex] = result = true;
                }
            }

            return result;
        }

        public override SequentialAnticipatedReelStopParams CollectParams(int reel, int anticipatedStopDelay,
            int notAnticipatedSlotDelay, bool configUseAnticipation)
        {
            // With anticipation off, no flag array is appended for this reel.
            if (!configUseAnticipation)
            {
                return new SequentialAnticipatedReelStopParams(notAnticipatedSlotDelay, false, false,
                    new EmptyIntervalAction(0));
            }

            var stopDurationExtension = new EmptyIntervalAction(0);

            var currentReelHasAnticipated = DoesNextReelNeedToBeAnticipated(reel);
            // CurrentReelHasAnticipatedIcon is true when any icon set's flag for this reel is set
            // in _commonReelHasAnticipationIcons, whether or not anticipation triggered.
            var currentReelStopParam = new SequentialAnticipatedReelStopParams(
                currentReelHasAnticipated ? anticipatedStopDelay : notAnticipatedSlotDelay,
                currentReelHasAnticipated, currentReelHasAnticipated, stopDurationExtension)
                {
                    NeedAccelerateNextReel = currentReelHasAnticipated,
                    CurrentReelHasAnticipatedIcon =
                        _commonReelHasAnticipationIcons.Any(item => item[reel])
                };

            if (currentReelStopParam.NeedAccelerateNextReel)
            {
                // The last reel maps to -1; since reel + 1 is at least 1, the > 0 test below only
                // excludes that -1.
                var nextReel = reel < _reelCount - 1 ? reel + 1 : -1;
                if (nextReel > 0)
                {
                    // Only sets whose flag is set for the current reel are checked on the next
                    // reel; when this block is skipped, NextReelHasAnticipatedIcon is not assigned
                    // here.
                    var listIconSetWithAnticipationIndex = GetListIconSetWithAnticipationIndex(reel);
                    var nextReelExist = new List<bool>();
                    for (var i = 0; i < listIconSetWithAnticipationIndex.Count; i++)
                    {
                        nextReelExist.Add(_commonReelHasAnticipationIcons.ElementAt(listIconSetWithAnticipationIndex[i])[nextReel]);
                    }
                    currentReelStopParam.NextReelHasAnticipatedIcon = listIconSetWithAnticipationIndex.Count > 0 &&
                                                                      nextReelExist.Any(item => item);
                }
            }

            return currentReelStopParam;
        }

        public override void CollectAnticipatedReels(List<List<int>> viewReels)
        {
            _viewReels = viewReels;
            base.CollectAnticipatedReels(viewReels);
        }

        /// <summary>
        /// Counts every position on the reel whose icon id belongs to the set, so two set icons on
        /// one reel count as 2.
        /// </summary>
        private int GetIconsCountOnReel(int reel, int setId)
        {
            var icons = _mixedAnticipationIcons[setId];
            return _viewReels[reel].Where(icon => icons.Contains(icon)).Count();
        }

        /// <summary>
        /// Returns the largest configured minimum among the set's icons found in AnticipationIcons,
        /// starting from the first MinIconsForWin entry, so the result never falls below that
        /// entry. For example, config icons [1, 5] with minimums [3, 4] give 4 for set {5}, 3 for
        /// set {1} and 3 for a set with no configured icon. First() throws when MinIconsForWin is
        /// empty.
        /// </summary>
        private int GetMinIconsForWin(int setId)
        {
            var maxMinIconsForWin = _anticipationConfig.MinIconsForWin.First();
            var anticipationIcons = _mixedAnticipationIcons[setId];
            for (var i = 0; i < anticipationIcons.Length; i++)
            {
                var anticipationIconIndex = Array.IndexOf(_anticipationConfig.AnticipationIcons, anticipationIcons[i]);
                if (anticipationIconIndex != -1)
                {
                    var iconMinIconsForWin = _anticipationConfig.MinIconsForWin[anticipationIconIndex];
                    if (iconMinIconsForWin > maxMinIconsForWin)
                    {
                        maxMinIconsForWin = iconMinIconsForWin;
                    }
                }
            }
            return maxMinIconsForWin;
        }

        /// <summary>
        /// Returns, in ascending order, the indices of icon sets whose flag for this reel is set.
        /// </summary>
        private List<int> GetListIconSetWithAnticipationIndex(int reel)
        {
            var result = new List<int>();
            for (var i = 0; i < _commonReelHasAnticipationIcons.Count; i++)
            {
                if (_commonReelHasAnticipationIcons[i][reel])
                {
                    result.Add(i);
                }
            }
            return result;
        }

        public override int GetIconSetWithAnticipationIndex(int reel)
        {
            // Only the length of this reel's flag array is used, as the number of sets to try. The
            // first set in index order whose icons on earlier reels reach one below its minimum is
            // returned.
            var arr = _reelAnticipationTriggered[reel];
            for (var i = 0; i < arr.Length; i++)
            {
                var currentIconsCount = 0;
                // Unlike DoesNextReelNeedToBeAnticipated, this count stops before the given reel
                // and does not filter by the set's anticipated reels.
                for (var j = 0; j < reel; j++)
                {
                    currentIconsCount += GetIconsCountOnReel(j, i);
                }

                if (currentIconsCount >= GetMinIconsForWin(i) - 1)
                {
                    return i;
                }
            }
            // When no set qualifies, the base class decides.
            return base.GetIconSetWithAnticipationIndex(reel);
        }
    }
}

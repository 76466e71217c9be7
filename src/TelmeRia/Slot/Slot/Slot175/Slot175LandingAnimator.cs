using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Entities;
using Index = Monosyne.Entities.Index;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175LandingAnimator : ConditionalLandingAnimator
    {
        private readonly Index _drawableIndex;
        private SpinResponse _previousResponse;
        private SpinResponse _currentResponse;
        
        public Slot175LandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds) :
            base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
            _drawableIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
        }

        /// <summary>
        /// Caches the responses for CanPlayLandingAnimation; the activity decision itself is left
        /// to the base class.
        /// </summary>
        protected override bool IsLandingActive(SpinResponse current, SpinResponse previous, int engineIndex)
        {
            _previousResponse = previous;
            _currentResponse = current;
            return base.IsLandingActive(current, previous, engineIndex);
        }

        protected override void OnReelStopped(int reelIndex)
        {
            // A user stop skips landings unless playLandingAfterStopPressed was set.
            if (!_playLandingAfterStopPressed && _isStoppedByUser)
            {
                return;
            }

            if (_landedIcons[reelIndex] == null || _landedIcons[reelIndex].Count == 0 || !IsLandingAllowedForReel(reelIndex))
            {
                return;
            }
            
            var list = _landedIcons[reelIndex];
            // Replaces the list in place with every line of this reel whose shown drawable is a
            // configured icon. The list may end up empty, and then nothing animates or sounds.
            CorrectLandingIcons(list);
            for (var i = 0; i < list.Count; i++)
            {
                if (CanPlayLandingAnimation(list[i]))
                {
                    var reelIcon = _reelEngine.GetForceStopedEntity(list[i].Reel, list[i].Line);
                    if (reelIcon != null)
                        StartLandingAnimation(reelIcon, list, i);
                }
            }

            var needPlaySound = list.Count > 0;
            // On a user stop, the sound plays only when this reel is the last one still holding
            // landed icons. For example, if reels 1 and 3 both have icons, reel 1 stays silent and
            // reel 3 plays.
            if (_isStoppedByUser)
            {
                //sound for stopped landed icons must play once
                if (_landedIcons.Count(x => x.Count > 0) > 1)
                {
                    needPlaySound = false;
                }
            }
            
            if (needPlaySound)
            {
                int iconId = GetIconIdForPlayLandingSound(list);

                PlayLandingSound(iconId);
            }

            var count = _reelEngine.ReelConfig.ReelCount;
            // Stopping the last reel marks the landing as in progress.
            if (reelIndex == count - 1)
            {
                _isLandingInProgress = true;
            }

            // Cleared so a repeated stop of the same reel finds nothing.
            _landedIcons[reelIndex].Clear();

            if (!_isStoppedByUser)
            {
                _reelStopDelays[reelIndex] = 0;
            }
        }
        
        /// <summary>
        /// The list must be non-empty because its first entry supplies the reel; OnReelStopped
        /// checks this before calling.
        /// </summary>
        private void CorrectLandingIcons(List<IconIndex> icons)
        {
            var reel = icons.First().Reel;
            var lineCount = _reelEngine.ReelConfig.LineCount;
            icons.Clear();
            for (var i = 0; i < lineCount; i++)
            {
                var drawableId = _reelEngine.GetForceStopedEntity(reel, i).Get<int>(_drawableIndex);
                if (Array.IndexOf(_iconsIds, drawableId) >= 0)
                {
                        icons.Add(new IconIndex(reel, i, drawableId, true));
                }
            }
        }


        /// <summary>
        /// Relies on _currentResponse having been set by IsLandingActive.
        /// </summary>
        private bool CanPlayLandingAnimation(IconIndex icon)
        {
            //Base game
            if (_currentResponse.FreeSpins.Count == 0)
            {
                if ((_previousResponse == null || _previousResponse.ReSpinCount == 0)
                    && icon.DrawableIndex == 13
                    && icon.Line == 1) 
                {
                    return true;
                }
                if (_previousResponse != null && _previousResponse.ReSpinCount > 0 && !IsStickyCondition(icon))
                {
                    return true;
                }
            }
            else if (_previousResponse != null && !IsStickyCondition(icon))
            {
                return true;
            }

            return false;
        }
        
        private bool IsStickyCondition(IconIndex icon)
        {
            var stickyIndexesPrev = _previousResponse.StickyIndexes;
            if (stickyIndexesPrev == null)
            {
                return false;
            }
            var stickyReelsPrev = new List<int>();

            foreach (var stickyIndex in stickyIndexesPrev)
            {
                // Sticky indexes are reduced modulo ReelCount to a reel, treating them as
                // row-major. With 5 reels, index 7 is reel 2.
                stickyReelsPrev.Add(stickyIndex % _reelEngine.ReelConfig.ReelCount);
            }

            if (stickyReelsPrev.Contains(icon.Reel))
            {
                return true;
            }

            return false;
        }
    }
}

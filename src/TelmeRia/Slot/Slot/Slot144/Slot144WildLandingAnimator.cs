/*
 * Landing animator for wilds that checks only position 0 of each reel. A matching id there is
 * recorded as landed and raises the next stop-delay slot to that icon's landing-animation length.
 * On landing, the entity plays the anticipation animation and is redrawn as SubstituteIconId 100
 * ms before the first landing length ends; all reel animations then stop. One landed icon meets
 * MinimumLandingIconsToWin.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.LandingAnimator;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot144
{
    class Slot144WildLandingAnimator : ConditionalLandingAnimator
    {
        /// <summary>
        /// A single activator shared by every reel; each new landing calls End on the running
        /// action before replacing it.
        /// </summary>
        private ActionActivator _transformActivator;

        /// <summary>
        /// Drawable id applied when the swap fires; 14 unless a subclass overrides it.
        /// </summary>
        protected virtual int SubstituteIconId { get; } = 14;

        protected override int MinimumLandingIconsToWin { get; } = 1;

        public Slot144WildLandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId,
                                          Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed,
                                          params int[] iconsIds) : base(reelEngine, engineIndex, gameSubTypeId,
            viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        public override void Initialize(GameComponent soundsScene, IIconModel iconModel)
        {
            base.Initialize(soundsScene, iconModel);

            _transformActivator = new ActionActivator(soundsScene.Game.FramePulse);
        }

        protected override void AddLandingIcons(List<List<int>> viewReels)
        {
            for (var i = 0; i < viewReels.Count; i++)
            {
                var landedIcons = _landedIcons[i];
                var iconIndex = Array.IndexOf(_iconsIds, viewReels[i][0]);
                if (iconIndex >= 0)
                {
                    landedIcons.Add(new IconIndex(i, 0, viewReels[i][0]));

                    // The delay goes into slot i + 1 and is only ever raised here. For example, a
                    // wild on reel 1 with an 800 ms landing makes _reelStopDelays[2] at least 800.
                    if (_reelStopDelays[i + 1] < _landingAnimationLengths[iconIndex])
                    {
                        _reelStopDelays[i + 1] = _landingAnimationLengths[iconIndex];
                    }
                }

                // A reel where landing is not allowed gets a zero delay, even if a landing raised
                // it just above.
                if (!IsLandingAllowedForReel(i))
                {
                    _reelStopDelays[i + 1] = 0;
                }
            }
        }

        protected override void StartLandingAnimation(Monosyne.Entities.Entity entity, List<IconIndex> icons, int index)
        {
            _transformActivator.Action?.End();
            _reelEngine.StartAnimation(entity, "anticipation");
            // The swap timing uses the first icon's landing length for every icon.
            _transformActivator.Action = new SequenceInterval(
                new EmptyIntervalAction(_landingAnimationLengths[0] - 100),
                new FuncIntervalAction(() => entity.Set(_reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), SubstituteIconId)),
                new FuncIntervalAction(() => _reelEngine.StopAllAnimations())
            );
            _transformActivator.Start();
        }
    }
}

/*
 * Landing animator that fires on a single landing icon and, after the base landing animation,
 * switches the entity to its repeated animation. Each new landing stops the pending sequence of
 * the previous one, so only the latest landing starts its repeated animation.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components.LandingAnimator;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot184.Landing
{
    internal class Slot184LandingAnimator : ConditionalLandingAnimator
    {
        private ActionActivator _actionActivator;

        protected override int MinimumLandingIconsToWin => 1;

        public Slot184LandingAnimator(ReelEngine reelEngine, int engineIndex, int gameSubTypeId, System.Func<List<List<int>>> viewReelsGetter, bool playLandingAfterStopPressed, params int[] iconsIds)
            : base(reelEngine, engineIndex, gameSubTypeId, viewReelsGetter, playLandingAfterStopPressed, iconsIds)
        {
        }

        public override void Initialize(GameComponent soundsScene, IIconModel iconModel)
        {
            base.Initialize(soundsScene, iconModel);
            _actionActivator = new ActionActivator(soundsScene.GetFramePulse());
        }

        protected override void StartLandingAnimation(Entity entity, List<IconIndex> icons, int index)
        {
            if (_actionActivator.Action != null)
                _actionActivator.Stop();

            // Copies the icons because the list is read later, when the first sequence step runs.
            var savedIcons = new List<IconIndex>(icons);
            _actionActivator.Action = new SequenceInterval(
                                                 new FuncIntervalAction(() => base.StartLandingAnimation(entity, savedIcons, index)),
                                                 new EmptyIntervalAction(_landingAnimationLengths.First() - 100),
                                                 new FuncIntervalAction(() => _reelEngine.StartAnimation(entity, "repeated")));
            _actionActivator.Start();
        }
    }
}

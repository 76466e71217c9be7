/*
 * Wild activator that ignores start and stop requests for the cycle animation and passes all other
 * animations to the base activator. It reports the reel of each stopped animation to the callback
 * given at construction, and that callback must not be null.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using Monosyne;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot74
{
    internal class Slot74WildActivator : AdvancedWildActivator
    {
        private Action<int> _OnWildAnimationStoped;

        public Slot74WildActivator(GameComponent[][] wilds, Vector2D symbolSize, GameComponent animIconHolder,
            IEnumerable<ReelsEngine.IconDescr> wildIndexes, IReelAnimationNameConvention nameConvention,
            Action<int> OnWildAnimationStoped)
            : base(wilds, nameConvention, wildIndexes, symbolSize, animIconHolder)
        {
            _OnWildAnimationStoped = OnWildAnimationStoped;
        }

        public override void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            if (animationNum == CycleAnimation)
            {
                return;
            }

            base.Start(reelNum, iconPosition, iconIndex, animationNum);
        }

        public override void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            if (animationNum == CycleAnimation)
            {
                return;
            }

            base.Stop(reelNum, iconPosition, iconIndex, animationNum);
        }

        protected override void OnStoped(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // When the activator is built by Slot74WildActivatorComponent, this callback is
            // CreateStickyWildAction, which places a sticky wild entity on that reel.
            _OnWildAnimationStoped.Invoke(reelNum);
        }
    }
}

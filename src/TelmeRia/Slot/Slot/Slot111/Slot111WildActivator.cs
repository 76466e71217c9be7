using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Components;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.Slot.Slot111
{
    /// <summary>
    /// The expanding wild of Slot111: plays as the common wild activator, and Slot111ActionPlanBuilder calls
    /// OnExpanded once a wild on a win line has played its expand animation.
    /// </summary>
    internal class Slot111WildActivator : AdvancedWildActivator
    {
        private readonly Action _onExpanded;

        public Slot111WildActivator(GameComponent[][] wilds, IReelAnimationNameConvention nameConvention, IEnumerable<ReelsEngine.IconDescr> wildIndexes,
            Vector2D symbolSize, GameComponent animIconHolder, Action onExpanded)
            : base(wilds, nameConvention, wildIndexes, symbolSize, animIconHolder)
        {
            _onExpanded = onExpanded;
        }

        public void OnExpanded(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            _onExpanded();
        }
    }
}

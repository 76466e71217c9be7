/*
 * Adapts the advanced wild activator for Slot58. When a wild animation starts with any number
 * other than the cycle animation, the stopped symbol at that spot is hidden and substituted in the
 * engine with the wild icon. Cycle starts leave the reel untouched. PhoenixWildNameConvention
 * names every icon and start state "wild" and the stop state "default".
 */
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.Icons;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Scene.V3.ContentResources;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot58
{
    public class Slot58WildActivator : AdvancedWildActivator
    {
        public Slot58WildActivator(GameComponent[][] wilds, Vector2D symbolSize, GameComponent animIconHolder, IEnumerable<IconDescr> wildIndexes, IReelAnimationNameConvention nameConvention)
            : base(wilds, nameConvention, wildIndexes, symbolSize, animIconHolder)
        {
        }

        /// <summary>
        /// Does nothing when the engine has no stopped entity at that reel and position.
        /// </summary>
        private void SetVisible(int reelIndex, int iconPosition, bool visible)
        {
            var symbol = Engine.GetStopedEntity(reelIndex, iconPosition);
            if (symbol != null)
            {
                Engine.SetVisible(symbol, visible);
            }
        }

        protected override void OnStarted(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // Slot58ActionPlanBuilder starts each wild run twice, once with the row index and once
            // with CycleAnimation. The substitution therefore happens on the first start only.
            if (animationNum != CycleAnimation)
            {
                SetVisible(reelNum, iconPosition, false);
                Engine.SubstituteEntity(reelNum, iconPosition, iconIndex, 1701);
            }
        }
    }

    public class PhoenixWildNameConvention : IReelAnimationNameConvention
    {
        public string GetIconName(int iconIndex)
        {
            return "wild";
        }

        public string GetStartStateName(int animationNum)
        {
            return "wild";
        }

        public string GetStopStateName()
        {
            return "default";
        }
    }
}

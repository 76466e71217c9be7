/*
 * Wild activator that hides every stopped symbol on a reel while a listed expanded wild plays its
 * cycle animation there, and shows them again when any animation on that reel stops. The base
 * AdvancedWildActivator runs the animations; these overrides only add the visibility changes after
 * the base call.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Common;
using Monosyne.Components;
using Monosyne.Content;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System;
using System.Linq;

namespace TelmeRia.Slot.EnvironmentComponents
{
    public class HideUnderExpandedActivator : AdvancedWildActivator
    {
        protected List<int> _expandedWilds;
        public HideUnderExpandedActivator(GameComponent[][] wilds, Vector2D symbolSize, GameComponent animIconHolder, IEnumerable<IconDescr> wildIndexes, IReelAnimationNameConvention nameConvention, List<int> expandedWilds)
            : base(wilds, nameConvention, wildIndexes, symbolSize, animIconHolder)
        {
            _expandedWilds = expandedWilds;
        }


        /// <summary>
        /// The whole reel is switched, every line from 0 to ReelConfig.LineCount - 1 that has a
        /// stopped entity, whatever iconPosition is passed.
        /// </summary>
        protected void SetVisible(int reelIndex, int iconPosition, bool visible)
        {
            for (int lineAmount = 0; lineAmount < Engine.ReelConfig.LineCount; lineAmount++)
            {
                var entity = Engine.GetStopedEntity(reelIndex, lineAmount);
                if(entity != null) Engine.SetVisible(entity, visible);
            }
        }

        protected override void OnStarted(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            base.OnStarted(reelNum, iconPosition,iconIndex, animationNum);
            if (animationNum == CycleAnimation)
            {
                var entity = Engine.GetStopedEntity(reelNum, iconPosition);
                // The list holds values one below the activator's iconIndex, so iconIndex 5 hides
                // the reel when 4 is listed; with a null list nothing is hidden.
                if (_expandedWilds != null && _expandedWilds.Contains(iconIndex-1))
                {
                    SetVisible(reelNum, iconPosition, false);
                }
            }
        }


        protected override void OnStoped(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            base.OnStoped(reelNum, iconPosition, iconIndex, animationNum);
            // Visibility is restored on every stop, whatever the animation number or icon, so a
            // hidden reel shows again once any stop arrives for it.
            SetVisible(reelNum, iconPosition, true);
        }
    }
}

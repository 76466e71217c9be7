/*
 * Wild activator for this slot that plays wild animations by posting state machine events. Start
 * and Stop replace the icon index they are given with 15 before calling the base class.
 * IsNeedIncrement is switched off and IsNeedOffsetAllTime is switched on.
 */
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot135.WildAnimations
{
    internal class Slot135WildActivator : AdvancedWildActivator
    {
        protected override bool IsNeedIncrement => false;
        protected override bool IsNeedOffsetAllTime => true;

        public Slot135WildActivator(GameComponent[][] wilds, Vector2D symbolSize, GameComponent animIconHolder,
            IEnumerable<IconDescr> wildIndexes, IReelAnimationNameConvention nameConvention)
            : base(wilds, nameConvention, wildIndexes, symbolSize, animIconHolder)
        {
            
        }

        protected override void StartWildAnim(GameComponent wildObject, string animName, int iconIndex)
        {
            // The event name is the animation name, an underscore and the icon index; for example
            // "a" with icon 15 gives "a_15".
            wildObject.PostStateMachineEvent(animName + "_" + iconIndex);
        }

        public override void Start(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // Whatever icon index the caller passes, the base class always receives 15.
            base.Start(reelNum, iconPosition, 15, animationNum);
        }

        public override void Stop(int reelNum, int iconPosition, int iconIndex, int animationNum)
        {
            // Stop uses the same fixed icon index as Start.
            base.Stop(reelNum, iconPosition, 15, animationNum);
        }
    }
}

/*
 * Icon model that re-registers each icon's animation as one parallel action plus a repeating copy
 * under "repeated". For icons other than indexes 1 and 2 the action's duration is doubled, so a
 * 1000 ms animation becomes 2000 ms. The repeating copy wraps the same action object after that
 * change.
 */
using System;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System.Linq;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot96
{
    internal class Slot96IconModel : RightIconModel
    {
        private static readonly int[] OneTimePlayedIcons = { 1, 2 };

        public Slot96IconModel(AbstractNode iconsScene, AbstractNode soundsScene, IIconNameConvention nameConvention, params String[] animationNames) 
            : base(iconsScene, soundsScene, nameConvention, animationNames)
        {
        }

        protected override void CollectActions(GameComponent icon, String animName, Int32 index)
        {
            AbstractIntervalAction animAction = icon.CollectParallelAction(animName);
            icon.RemoveAction(animName);

            icon.AddAction(animName, animAction);

            if (!Slot96IconModel.OneTimePlayedIcons.Contains(index))
            {
                animAction.DurationInMilliseconds *= 2f;
            }
            
            icon.AddAction("repeated", new RepeatInterval(animAction));
        }
    }
}

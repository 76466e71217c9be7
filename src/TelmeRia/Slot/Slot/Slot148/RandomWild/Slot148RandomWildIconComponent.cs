/*
 * When the component is initialized, each configured icon's actions named transition are merged
 * into one parallel action stored under that same name. This is the animation name that the
 * random-wild animation passes to SubstituteEntity.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    internal class Slot148RandomWildIconComponent:SlotComponent
    {
        private readonly IList<int> _iconIndexes;

        public Slot148RandomWildIconComponent(IList<int> iconIndexes)
        {
            _iconIndexes = iconIndexes;
        }

        public override void Initialize()
        {
            foreach (var iconIndex in _iconIndexes)
            {
                var icon = MachineEnvironment.IconModel.Icon(iconIndex);
                CollectTransitionActions(icon,"transition");
            }
        }

        private void CollectTransitionActions(GameComponent icon,string animationName)
        {
            // The actions are collected before the name is removed, because removing first would
            // leave nothing to collect.
            var actions = icon.CollectParallelAction(animationName);
            icon.RemoveAction(animationName);
            icon.AddAction(animationName,actions);
        }
    }
}

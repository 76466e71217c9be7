/*
 * Drives the progression panel for the five colored egg counters. Initialize finds the panel, the
 * basket and one counter node per color, using a fixed color-to-index map, and must run before any
 * other member. SetProgress jumps a counter to a step without waiting, while UpdateProgressAsync
 * also plays the basket animation for that color and waits for both. DimProgress and UnDimProgress
 * switch the whole panel's state, and Clear sets every counter back to step 0.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot218.DataProvider;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot218.Progressive
{
    public class Slot218ProgressiveAnimator : SlotComponent, ISlot218ProgressiveAnimator
    {
        private AbstractNode _progression;
        private AbstractNode _basket;
        private Dictionary<ColoredEggsEnum, AbstractNode> _eggsProgressions;
        private Dictionary<ColoredEggsEnum, int> _colorToIdMap;

        public override void Initialize()
        {
            base.Initialize();
            _progression = MachineEnvironment.SlotScene.FindById<AbstractNode>("progression_panel");
            _basket = MachineEnvironment.SlotScene.FindById<AbstractNode>("progression_basket");
            _eggsProgressions = new Dictionary<ColoredEggsEnum, AbstractNode>();
            // Each index is used as the suffix of the counter node id and of the basket animation,
            // e.g. Blue gives "progression_2" and "anim_2".
            _colorToIdMap = new Dictionary<ColoredEggsEnum, int>
            {
                {ColoredEggsEnum.Pink, 0},
                {ColoredEggsEnum.Green, 1},
                {ColoredEggsEnum.Blue, 2},
                {ColoredEggsEnum.Purple, 3},
                {ColoredEggsEnum.Red, 4},
            };
            foreach (var color in _colorToIdMap)
            {
                _eggsProgressions.Add(color.Key,
                    MachineEnvironment.SlotScene.FindById<AbstractNode>($"progression_{color.Value}"));
            }
        }

        public void SetProgress(ColoredEggsEnum egg, int value)
        {
            // The value goes straight into the event name, e.g. 5 posts "step_5"; a color missing
            // from the map throws KeyNotFoundException.
            _eggsProgressions[egg].PostStateMachineEvent($"step_{value}");
        }

        public async Task UpdateProgressAsync(ColoredEggsEnum egg, int value)
        {
            // The basket event is started before the counter is awaited, so both animations run at
            // once, and the method ends only when both have finished.
            var basketTask = _basket.PostStateMachineEventAsync($"anim_{_colorToIdMap[egg]}");

            await _eggsProgressions[egg].PostStateMachineEventAsync($"step_{value}");
            await basketTask;
        }

        public void DimProgress()
        {
            _progression.PostStateMachineEvent("dimmed");
        }

        public void UnDimProgress()
        {
            _progression.PostStateMachineEvent("default");
        }

        public void Clear()
        {
            // Iterates the colors filled in Initialize, so all five counters are reset.
            foreach (var egg in _eggsProgressions.Keys)
            {
                SetProgress(egg, 0);
            }
        }
    }
}

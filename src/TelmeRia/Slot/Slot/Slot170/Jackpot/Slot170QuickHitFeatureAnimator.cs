/*
 * Animates a panel of ten jackpot items found by the ids jackpot_0 to jackpot_9.
 * GetQuickHitFeatureAction builds a timed sequence. It lands the last item lit by the previous
 * count, lights each item from the previous count up to the new count, and ends on the newest
 * item. ResetPanel and SetTriggered post one state to every item.
 */
using System.Collections.Generic;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    internal class Slot170QuickHitFeatureAnimator
    {
        private const string JackpotItemID = "jackpot_";
        private const string JackpotAnimActiveTop1StateId = "active_top_1";
        protected const string JackpotAnimActiveTop2StateId = "active_top_2";
        private const string JackpotAnimTriggerStateId = "trigger";
        protected const string JackpotAnimRfLandStateId = "rf_land";

        private readonly List<GameComponent> _jackpotItems = new List<GameComponent>();

        public Slot170QuickHitFeatureAnimator(MultiEngineMachineEnvironment machineEnvironment)
        {
            // Items are looked up once at construction, so the scene must already hold them, and
            // counts above 10 would index past this list.
            for (var i = 0; i < 10; i++)
            {
                var item = machineEnvironment.GameScene.FindById($"{JackpotItemID}{i}");
                _jackpotItems.Add(item);
            }
        }

        public AbstractIntervalAction GetQuickHitFeatureAction(int animItemsCount, int previousAnimItemsCount,
            decimal durationFactor = 1.0M)
        {
            const int time = 300;
            var intervals = new List<AbstractIntervalAction>();
            // reset previous panel
            if (previousAnimItemsCount > 0)
            {
                // Posts rf_land to the item at previousAnimItemsCount - 1, the newest one lit by
                // the earlier count.
                intervals.Add(new FuncIntervalAction(() =>
                    _jackpotItems[previousAnimItemsCount - 1].PostStateMachineEvent(JackpotAnimRfLandStateId)));
            }
            // fill new panel
            for (var i = previousAnimItemsCount; i < animItemsCount; i++)
            {
                // The for variable is shared across iterations, so this copy gives each lambda its
                // own item index.
                var index = i;
                // The newest item gets active_top_1 then active_top_2, while earlier new items get
                // plain active.
                if (i == animItemsCount - 1)
                {
                    intervals.Add(new SequenceInterval(
                        new FuncIntervalAction(() =>
                            _jackpotItems[index].PostStateMachineEvent(JackpotAnimActiveTop1StateId)),
                        new FuncIntervalAction(() =>
                            _jackpotItems[index].PostStateMachineEvent(JackpotAnimActiveTop2StateId))
                    ));
                }
                else
                {
                    intervals.Add(new ParallelInterval(
                        new EmptyIntervalAction((int) ((time * (index + 1 - previousAnimItemsCount)) * durationFactor)),
                        new FuncIntervalAction(() => _jackpotItems[index].PostStateMachineEvent("active"))
                    ));
                }
            }

            intervals.Add(
                new EmptyIntervalAction((int) ((time * (animItemsCount - previousAnimItemsCount)) * durationFactor)));
            return new SequenceInterval(intervals);
        }

        public void ResetPanel()
        {
            foreach (var jackpotItem in _jackpotItems)
            {
                jackpotItem.PostStateMachineEvent("default");
            }
        }

        public void SetTriggered()
        {
            foreach (var jackpotItem in _jackpotItems)
            {
                jackpotItem.PostStateMachineEvent(JackpotAnimTriggerStateId);
            }
        }
    }
}

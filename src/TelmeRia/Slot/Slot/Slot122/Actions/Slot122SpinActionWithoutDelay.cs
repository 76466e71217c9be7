/*
 * Builds one spin animation in which each reel's spin action and a wait tied to the engine all run
 * together in a single parallel interval.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Spin;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot122.Actions
{
    internal class Slot122SpinActionWithoutDelay : SpinAction
    {
        public Slot122SpinActionWithoutDelay(ReelEngine engine, ISpinConfig spinConfig) : base(engine, spinConfig)
        {
        }

        protected override AbstractIntervalAction Build()
        {
            var actions = new List<AbstractIntervalAction>();
            // One Spin per reel index from 0 to ReelCount minus 1, so a ReelCount of zero leaves
            // only the wait action.
            for (int i = 0; i < _engine.InternalConfig.ReelCount; i++)
            {
                actions.Add(Spin(i));
            }
            // Placed in the same parallel group as the reel spins, so it runs alongside them
            // rather than after them.
            actions.Add(new WaitForSlotAccelerated(_engine));
            return new ParallelInterval(actions);
        }
    }
}

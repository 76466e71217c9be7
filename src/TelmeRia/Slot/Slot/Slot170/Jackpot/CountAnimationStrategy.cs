using System;
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Utils;
using TelmeRia.Slot.Slot.Slot166.Jackpot;

namespace TelmeRia.Slot.Slot.Slot170.Jackpot
{
    /// <summary>
    /// The counting sibling of NoAnimationStrategy: each queued jackpot item counts from its current
    /// prize to the new one, all together on the frame loop, over the jackpot panel's digit animation
    /// time (InnerJackpotPanel's); Deinitialize stops the counting.
    /// </summary>
    public class CountAnimationStrategy : IAnimationStrategy
    {
        private const int CountingTime = 500;

        private readonly ActionActivator _actionActivator;
        private readonly List<AbstractIntervalAction> _actions = new List<AbstractIntervalAction>();

        public CountAnimationStrategy(IFramePulse framePulse)
        {
            _actionActivator = new ActionActivator(framePulse);
        }

        public void AddAction(Slot166JackpotItem jackpotItem, long currentPrize, long prize)
        {
            var action = new InterpolateIntervalAction<double>().WithParameters(CountingTime, currentPrize, prize, MathHelper.LinearInterpolation);
            action.ValueChange += x => jackpotItem.SetText(Math.Round(x).ToCommaSeparatedString());
            _actions.Add(action);
        }

        public void ProcessActions()
        {
            _actionActivator.Action = new ParallelInterval(_actions);
            _actionActivator.Start();
        }

        public void Deinitialize()
        {
            _actionActivator.Stop();
        }
    }
}

using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.Config;

namespace TelmeRia.Slot.Actions.Spin
{
    /// <summary>
    /// Starts the reels one after another, SpinStartDelay apart, at the spin speed reached over the
    /// acceleration time, and ends once every reel has reached it.
    /// </summary>
    public class SpinAction : BaseAction
    {
        protected readonly ReelEngine _engine;
        protected readonly ISpinConfig _spinConfig;

        public SpinAction(ReelEngine engine, ISpinConfig spinConfig)
        {
            _engine = engine;
            _spinConfig = spinConfig;
        }

        protected override AbstractIntervalAction Build()
        {
            List<AbstractIntervalAction> starts = new List<AbstractIntervalAction>();
            for (int i = 0; i < _engine.InternalConfig.ReelCount; i++)
            {
                if (i > 0)
                {
                    starts.Add(new DelayAction(_spinConfig.SpinStartDelay));
                }
                starts.Add(Spin(i));
            }
            return new ParallelInterval(new WaitForSlotAccelerated(_engine), new SequenceInterval(starts));
        }

        protected AbstractIntervalAction Spin(int reel)
        {
            return new FuncIntervalAction(() => _engine.Start(reel, new Vector2D(0, _spinConfig.SpinSpeed), _spinConfig.AccelerationDuration));
        }
    }
}

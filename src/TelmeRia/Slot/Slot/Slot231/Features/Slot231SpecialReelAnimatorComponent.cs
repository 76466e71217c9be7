/*
 * Drives the power meter. A punch switches its "fs_type" child to the state for a free spins mode
 * and returns an action that posts "show" and then waits for the length of the show animation. If
 * "power_meter" is missing at initialization, PunchAnim logs an error and returns an empty action.
 */
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Components;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using XLog;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public class Slot231SpecialReelAnimatorComponent : SlotComponent
    {
        private static readonly Logger Log = LogManager.Default.GetLogger(nameof(Slot231SpecialReelAnimatorComponent));
        
        private AbstractNode _powerMeter;
        private AbstractNode _freeSpinsSwitcher;

        public override void Initialize()
        {
            base.Initialize();
            _powerMeter = MachineEnvironment.SlotScene.FindById<AbstractNode>("power_meter");
            // The null-conditional leaves the switcher null when the meter is missing, and
            // PunchAnim returns before using it.
            _freeSpinsSwitcher = _powerMeter?.FindById("fs_type");
        }

        public AbstractIntervalAction PunchAnim(int freeSpinsId)
        {
            if (_powerMeter == null)
            {
                Log.Error("Abstract Node power_meter in null or not present in resources");
                return new EmptyIntervalAction(0);
            }
            var stateId = Slot231Constants.FreeSpinModeToId[freeSpinsId];
            // The switcher state is posted as soon as PunchAnim is called, before the returned
            // action runs.
            _freeSpinsSwitcher.PostStateMachineEvent(stateId);
            // The delay uses the show animation's own duration, so a sequence containing this
            // action waits until the meter finishes showing.
            var duration = _powerMeter.GetAnimation("show").DurationInMilliseconds;
            return new SequenceInterval(
                new FuncIntervalAction(() => _powerMeter.PostStateMachineEvent("show")),
                new DelayAction(duration)
            );
        }
    }
}

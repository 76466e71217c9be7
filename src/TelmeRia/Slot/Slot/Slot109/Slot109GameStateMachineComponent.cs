using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Slot.SlotCommon.GameStateMachine;

namespace TelmeRia.Slot.Slot.Slot109
{
    /// <summary>
    /// Slot 109's game state machine: the common one, where every spin's reel stop is followed by
    /// Slot109TightenComponent's run (it nudges the zeus stacks into place and plays the big zeus), and the
    /// machine goes on once the run releases its awaiter.
    /// </summary>
    internal class Slot109GameStateMachineComponent : NewGameStateMachineComponent
    {
        private readonly Slot109TightenComponent _tightenComponent;

        public Slot109GameStateMachineComponent(Slot109TightenComponent tightenComponent)
        {
            _tightenComponent = tightenComponent;
        }

        /// <summary>
        /// Added here, once every component has set its stop animations in Initialize.
        /// </summary>
        public override void OnSlotStarted()
        {
            _gameStateMachine.MakeRequestToStopRegularSpin.AddSequenceLazyAnimation(RunTighten);
            _gameStateMachine.MakeRequestToStopFreeSpin.AddSequenceLazyAnimation(RunTighten);
            _gameStateMachine.MakeRequestToStopBeginFreeSpin.AddSequenceLazyAnimation(RunTighten);
            _gameStateMachine.MakeRequestToStopScatter.AddSequenceLazyAnimation(RunTighten);
            _gameStateMachine.MakeRequestToStopBonus.AddSequenceLazyAnimation(RunTighten);
            base.OnSlotStarted();
        }

        private AbstractIntervalAction RunTighten()
        {
            return new LazyTaskAction(() =>
            {
                var awaiter = new Awaiter<bool>(false);
                awaiter.AddRef();
                _tightenComponent.Run(awaiter);
                awaiter.Release();
                return (Task)awaiter.Task;
            });
        }
    }
}

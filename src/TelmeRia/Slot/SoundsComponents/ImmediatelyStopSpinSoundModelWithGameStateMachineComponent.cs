namespace TelmeRia.Slot.SoundsComponents
{
    /// <summary>
    /// ImmediatelyStopSpinSoundModelComponent for a slot on the game state machine: the reel spin
    /// sound stops when the machine enters ImmediatelyStop.
    /// </summary>
    internal class ImmediatelyStopSpinSoundModelWithGameStateMachineComponent : ImmediatelyStopSpinSoundModelComponent
    {
        public override void Subscribe()
        {
            GameStateMachine.ImmediatelyStop.Entered += StopReelSpinSound;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.ImmediatelyStop.Entered -= StopReelSpinSound;
        }
    }
}

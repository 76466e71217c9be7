using Monosyne.Events;

namespace TelmeRia.Slot.SoundsComponents
{
    /// <summary>
    /// The spin sound models of a slot on the old game logic, where a stop asked while the reels
    /// are stopping stops them at once: the reel spin sound of the running spin then stops with
    /// them instead of fading out after the last reel.
    /// </summary>
    internal class ImmediatelyStopSpinSoundModelComponent : SpinSoundModelsComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.ReelsGame.GameLogic.StoppingToStop.Triggered += OnImmediatelyStop;
        }

        public override void Unsubscribe()
        {
            MachineEnvironment.ReelsGame.GameLogic.StoppingToStop.Triggered -= OnImmediatelyStop;
            base.Unsubscribe();
        }

        private void OnImmediatelyStop(Event e)
        {
            StopReelSpinSound();
        }

        /// <summary>
        /// The free spin model has no reel spin sound (see SpinSoundModelsComponent).
        /// </summary>
        protected void StopReelSpinSound()
        {
            var soundModel = MachineEnvironment.SlotState.IsFreespins
                ? MachineEnvironment.FreeSpinSoundModel
                : MachineEnvironment.RegularSpinSoundModel;
            soundModel?.GetStartSpinSound()?.Stop();
        }
    }
}

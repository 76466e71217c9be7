using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// Hands the player's level and experience from each spin's server answer to the game
    /// session when the spin stops, so the experience bar and level follow the spins.
    /// </summary>
    public class ExperienceComponent : SlotComponent
    {
        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.Stop.ParamedEntered += UpdateExperience;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.Stop.ParamedEntered -= UpdateExperience;

            base.Unsubscribe();
        }

        protected virtual void UpdateExperience(SpinResponse current, SpinResponse previous)
        {
            var answer = MachineEnvironment.ResponseWrapper.SpinGameResponse;
            if (answer != null)
                MachineEnvironment.GameSession.UpdateData(answer.userLevel, answer.userStatus);
        }
    }
}

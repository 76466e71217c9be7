using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// The progressive bonus (see ProgressiveStartBonusComponent) whose first round is the one of the
    /// response that took the game state machine into Bonus.
    /// </summary>
    public class ProgressiveStateMachineStartBonusComponent : ProgressiveStartBonusComponent
    {
        public ProgressiveStateMachineStartBonusComponent(bool isClearScreen = true) : base(isClearScreen)
        {
        }

        protected override int GetBonusId()
        {
            return GameStateMachine.ActiveStateIs(GameStateMachineStates.Bonus)
                ? GameStateMachine.Bonus.CurrentResponse.BonusNumber
                : base.GetBonusId();
        }
    }
}

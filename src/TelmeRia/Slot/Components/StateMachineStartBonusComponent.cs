using TelmeRia.Core.BaseGame;

namespace TelmeRia.Slot.Components
{
    /// <summary>
    /// A start bonus component whose new bonus round is the one of the response that took the game
    /// state machine into Bonus, as the spin response says it; a restored bonus still takes the round
    /// the player chose in the last spin result.
    /// </summary>
    public class StateMachineStartBonusComponent : StartBonusComponent
    {
        public StateMachineStartBonusComponent(bool isClearScreen = true) : base(isClearScreen)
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

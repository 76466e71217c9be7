/*
 * Info tooltip attached to the "info_button" control. It is enabled when the machine is entering
 * idle or once free spins have ended, and disabled when a spin request is entering. It shows on
 * start only when the current response has no free spins.
 */
using TelmeRia.Shared.Slot.Components.InfoTooltip;

namespace TelmeRia.Slot.Slot.Slot171.BreakingTiles
{
    internal class Slot171TooltipComponent : InfoTooltipComponent
    {
        public Slot171TooltipComponent() : base("btn_jackpot")
        {
        }

        protected override string ButtonId => "info_button";

        protected override bool ShowOnStartCondition
        {
            get { return GameStateMachine.Stop.CurrentResponse.FreeSpins.Count == 0; }
        }

        #region overrides

        public override void Subscribe()
        {
            // The base subscriptions come first, and the three state handlers are then added on
            // top of them.
            base.Subscribe();
            GameStateMachine.Idle.Entering += EnableTooltip;
            GameStateMachine.EndOfFreeSpins.Entered += EnableTooltip;
            GameStateMachine.MakeRequest.Entering += DisableTooltip;
        }

        public override void Unsubscribe()
        {
            // The state handlers are removed only when a state machine is present, while
            // base.Unsubscribe runs in every case.
            if (GameStateMachine != null)
            {
                GameStateMachine.Idle.Entering -= EnableTooltip;
                GameStateMachine.EndOfFreeSpins.Entered -= EnableTooltip;
                GameStateMachine.MakeRequest.Entering -= DisableTooltip;
            }

            base.Unsubscribe();
        }

        #endregion
    }
}

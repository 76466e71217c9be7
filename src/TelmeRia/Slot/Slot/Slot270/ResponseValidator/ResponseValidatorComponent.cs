/*
 * Hooks a response validator into the game state machine so that its Validate runs each time the
 * MakeRequest state is entered with parameters, and removes the hook on unsubscribe.
 */
namespace TelmeRia.Slot.Slot.Slot270.ResponseValidator
{
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.Components;

    public class ResponseValidatorComponent : SlotComponent
    {
        private readonly IResponseValidator _responseValidatorCondition;

        public ResponseValidatorComponent(IResponseValidator responseValidatorCondition)
        {
            _responseValidatorCondition = responseValidatorCondition;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += _responseValidatorCondition.Validate;
        }

        public override void Unsubscribe()
        {
            // Detaching is skipped when there is no state machine, but base.Unsubscribe still
            // runs.
            if (GameStateMachine != null)
            {
                GameStateMachine.MakeRequest.ParamedEntered -= _responseValidatorCondition.Validate;
            }

            base.Unsubscribe();
        }
    }
}

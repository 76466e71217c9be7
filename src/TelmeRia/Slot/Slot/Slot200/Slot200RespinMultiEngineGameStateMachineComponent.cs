/*
 * Changes each spin response before the base respin state machine handles it. The original view
 * reels are saved first. While the current stop response shows remaining respins, the new response
 * is reduced to only its new wilds compared with that stop response.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.MultiEngine;

namespace TelmeRia.Slot.Slot.Slot200
{
    internal class Slot200RespinMultiEngineGameStateMachineComponent : RespinMultiEngineGameStateMachineComponent
    {
        private readonly ISlot200ViewReelsProcessor _viewReelsProcessor;

        /// <summary>
        /// An animEngineIndex of -1 is passed to the base class when none is given.
        /// </summary>
        public Slot200RespinMultiEngineGameStateMachineComponent(ISlot200ViewReelsProcessor viewReelsProcessor, int animEngineIndex = -1)
            : base(animEngineIndex) =>
            _viewReelsProcessor = viewReelsProcessor;

        protected override void UpdateOnResponseReceived(SpinResponse response)
        {
            _viewReelsProcessor.SaveOriginalViewReels(response);
            // A null current response makes the comparison false, so nothing is stripped on the
            // first response.
            if (_gameStateMachine.Stop.CurrentResponse?.ReSpinCount > 0)
            {
                _viewReelsProcessor.LeaveOnlyNewWilds(response, _gameStateMachine.Stop.CurrentResponse);
            }

            // The base method runs last, so it sees the response already reduced.
            base.UpdateOnResponseReceived(response);
        }
    }
}

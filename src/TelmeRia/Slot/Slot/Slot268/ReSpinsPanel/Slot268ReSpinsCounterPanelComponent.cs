/*
 * Shows the respin counter panel on entry to respins and updates it on each make request while
 * respins last. On entry, the panel is shown with the current respin number, and only then is the
 * make-request handler attached. On exit, the handler is detached and the panel hidden. Every step
 * reads the ascending respin counter feature and does nothing when a response lacks it.
 */
using Monosyne.Ext;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Decorators;
using TelmeRia.Slot.Slot.Slot137.Respins;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsPanel
{
    public class Slot268ReSpinsCounterPanelComponent : Slot137RespinCounterPanelComponent
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly IFramePulse _framePulse;
        private readonly IGameStateMachine<SpinResponse> _stm;

        public Slot268ReSpinsCounterPanelComponent(
            ISlot137RespinCounterNameConvention nameConvention,
            IResponseProvider<SpinResponse> responseProvider,
            IStartGameResponseProvider startGameResponseProvider,
            IFramePulse framePulse,
            IGameStateMachine<SpinResponse> stm, int updateDelay) : base(nameConvention, updateDelay)
        {
            _responseProvider = responseProvider;
            _framePulse = framePulse;
            _stm = stm;
        }

        private void OnReSpinsMakeRequest(SpinResponse current, SpinResponse previous)
        {
            // A response without the ascending respin counter feature leaves the panel as it is.
            if (current.GetAscendingReSpinCountFeature() == null)
            {
                return;
            }

            // The update action is started on the frame pulse and not awaited, so the handler
            // returns before the update finishes.
            _framePulse.StartActionAsync(GetManualUpdateAction(current.GetAscendingReSpinCountFeature().CurrentReSpinNumber, false));
        }

        private void OnReSpinsEntered()
        {
            var counter = _responseProvider.Current.GetAscendingReSpinCountFeature();

            if (counter == null)
            {
                // Without the counter feature, neither the panel nor the handler is set up. A
                // later exit then detaches a handler that was never attached, which has no effect
                // on a C# event.
                return;
            }

            Show(counter.CurrentReSpinNumber);
            _stm.GetMakeRequest().ParamedEntered += OnReSpinsMakeRequest;
        }

        private void OnReSpinsExited()
        {
            _stm.GetMakeRequest().ParamedEntered -= OnReSpinsMakeRequest;
            Hide();
        }
    }
}

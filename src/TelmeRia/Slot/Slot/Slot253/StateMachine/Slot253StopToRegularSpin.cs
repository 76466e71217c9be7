/*
 * Transition that accepts a response event only when the response is not a scatter and has no free
 * spins. It builds on RepostResponseTransition and passes it the target state and response holder.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot253.StateMachine;

public class Slot253StopToRegularSpin<TResponse> : RepostResponseTransition<TResponse>
    where TResponse : SpinResponse
{
    public Slot253StopToRegularSpin(AbstractState targetState, ResponseHolder<TResponse> responseHolder) :base(targetState, responseHolder)
    {
    }

    protected override bool ResponseEventTest(ResponseEvent<TResponse> re)
    {
        var response = re.Response;
        return !response.IsScatter && response.FreeSpins.Count == 0;
    }
}

using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.Events;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Fsm;

namespace TelmeRia.Slot.Slot.Slot57
{
    /// <summary>
    /// The way to the next fall of a free fall machine: a regular response with win lines (no bonus,
    /// scatter or free spins) is followed by the fall of its winning symbols, which is requested at
    /// once. StartGameRequestorComponent turns a restored collapse into such a response.
    /// </summary>
    internal class FreeFallTransition : ResponseTransition<SpinResponse>
    {
        public FreeFallTransition(AbstractState targetState, ResponseHolder<SpinResponse> responseHolder)
            : base(targetState, responseHolder)
        {
        }

        /// <summary>
        /// The spin after a response with win lines is the fall of those lines' symbols; a bonus's lines do not fall, nor
        /// do those of the free spin that ends the free spins: the machine goes on from Idle, whose spin starts afresh.
        /// </summary>
        public static bool IsFollowedByFall(SpinResponse response)
        {
            return response?.WinLines != null && response.WinLines.Count > 0 && !response.IsBonus &&
                   !(response.FreeSpins.Count == 0 && response.TotalFreeSpins > 0);
        }

        protected override bool ResponseEventTest(ResponseEvent<SpinResponse> re)
        {
            var response = re.Response;
            return IsFollowedByFall(response) && !response.IsBonus && !response.IsScatter && response.FreeSpins.Count == 0;
        }
    }
}

/*
 * Holds the current and previous spin response. SetResponse replaces only the current one and
 * leaves PreviousResponse unchanged. PushResponse shifts the current response into previous first:
 * pushing A and then B gives Current B and Previous A.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Core.BaseGame.GameStateMachine
{
    public class ResponseHolder<TResponse> where TResponse : SpinResponse
    {
        public TResponse CurrentResponse { get; private set; }
        public TResponse PreviousResponse { get; private set; }

        public void SetResponse(TResponse response)
        {
            CurrentResponse = response;
        }

        public void PushResponse(TResponse response)
        {
            PreviousResponse = CurrentResponse;
            CurrentResponse = response;
        }
    }
}

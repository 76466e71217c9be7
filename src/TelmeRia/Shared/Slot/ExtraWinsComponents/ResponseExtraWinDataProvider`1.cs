using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    /// <summary>
    /// The extra win type of the response the game state machine holds now.
    /// </summary>
    public class ResponseExtraWinDataProvider<TResponse> : IExtraWinDataProvider where TResponse : SpinResponse
    {
        private readonly ResponseHolder<TResponse> _responseHolder;

        public ResponseExtraWinDataProvider(ResponseHolder<TResponse> responseHolder)
        {
            _responseHolder = responseHolder;
        }

        public ExtraWinType GetWinType()
        {
            return _responseHolder.CurrentResponse?.WinType ?? ExtraWinType.None;
        }
    }
}

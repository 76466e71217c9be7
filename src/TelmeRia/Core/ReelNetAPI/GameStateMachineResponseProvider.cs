/*
 * Exposes the current and previous responses of a game state machine through IResponseProvider,
 * reading them from MakeRequest on every access instead of caching them.
 */
using TelmeRia.Core.BaseGame.GameStateMachine;

namespace TelmeRia.Core.ReelNetAPI
{
	public class GameStateMachineResponseProvider<TResponse> : IResponseProvider<TResponse> where TResponse : SpinResponse
	{
		private readonly IGameStateMachine<TResponse> _stm;

		public TResponse Current => _stm.MakeRequest.CurrentResponse;

		public TResponse Previous => _stm.MakeRequest.PreviousResponse;

		public GameStateMachineResponseProvider(IGameStateMachine<TResponse> stm)
		{
			_stm = stm;
		}
	}
}

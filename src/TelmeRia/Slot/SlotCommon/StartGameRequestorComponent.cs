/*
 * When the state machine enters end of free spins, the game state is requested again from the game
 * service, and the request repeats while it fails until cancellation. The session's level and
 * status are updated from the reply, which is converted into the core StartGameResponse. A
 * collapsing spin is then restarted from the initial reels, and any other result resumes the state
 * machine. Services come from Load and the converter from ProcessEnvironment. Unsubscribe clears
 * them all.
 */
namespace TelmeRia.Slot.SlotCommon 
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Threading;
	using System.Threading.Tasks;
	using TelmeRia.Core.BaseGame;
	using TelmeRia.Core.BaseGame.GameStateMachine.States;
	using TelmeRia.Core.ReelNetAPI;
	using TelmeRia.Shared.Slot.ReelEngineInfra;
	using TelmeRia.Slot.EnvironmentComponents;
	using TelmeRia.Slot.ReplaceWithCommonClasses;
	using Slots.Common;
	using Slots.Common.Machines;
	using Slots.Common.Slot;

	internal class StartGameRequestorComponent : EnvironmentComponent
	{
		private ResponseConverter _respConverter;
		private ISlotRequestFacade _slotRequestFacade;
		private IGameService _gameService;
		private IGameSession _gameSession;
		private GameInfo _gameInfo;
		private CancellationTokenSource _cancellationTokenSource;
		private BaseReelsGame _reelsGame;

		public override void Subscribe()
		{
			base.Subscribe();
			GameStateMachine.EndOfFreeSpins.ParamedEntered += OnEndFreeSpins;
		}

		public override void Unsubscribe()
		{
			base.Unsubscribe();
			if (GameStateMachine != null)
			{
				GameStateMachine.EndOfFreeSpins.ParamedEntered -= OnEndFreeSpins;
			}
			
			_respConverter = null;
			_slotRequestFacade = null;
			_gameService = null;
			_gameSession = null;
			_gameInfo = null;
			_cancellationTokenSource = null;
			_reelsGame = null;
		}

		protected virtual async void OnEndFreeSpins(SpinResponse current, SpinResponse previous)
		{
			var response = await DoStartGameRequestAsync();

			// A null result means the request was cancelled, so the state machine is neither
			// restarted nor resumed.
			if (response == null)
			{
				return;
			}
			
			ProcessStartGameResponse(response);
		}

		protected virtual void ProcessStartGameResponse(StartGameResponse response)
		{
			// For a collapsing spin, the previous collapsed icons become an extra win line and the
			// collapsing flag is cleared. The reels are reset and the state machine is started
			// with this spin response.
			if (response.SpinResponse.IsCollapsing)
			{
				var collapsedIcons = response.SpinResponse.PreviousCollapsedIcons;
				if (collapsedIcons != null && collapsedIcons.Count > 0)
				{
					// Example: collapsed icons at positions 2, 7 and 12 give a Line with
					// IconsIndexes [2, 7, 12].
					var index = collapsedIcons.Select(p => p.positionOnReel);
					var line = new Line
					{
						IconsIndexes = new List<int>(index)
					};

					response.SpinResponse.WinLines.Add(line);
				}

				response.SpinResponse.IsCollapsing = false;

				// ForceUpdate receives the initial reels in reverse order as a new list, leaving
				// response.InitialReels itself unchanged.
				_reelsGame.ReelEngine.ForceUpdate(
					response.InitialReels.Select(p => p) //Don't delete. The Select() make a clone of transmitted collection
						.Reverse()
						.ToList());

				GameStateMachine.DoStart(response.SpinResponse);
			}
			else
			{
				GameStateMachine.Resume();
			}
		}

		public override void Load(LoadContext context)
		{
			base.Load(context);

			_reelsGame = context.ReelsGame;
			_slotRequestFacade = context.SlotRequestFacade;
			_gameService = context.GameService;
			_gameSession = context.GameSession;
			_gameInfo = context.GameInfo;
			_cancellationTokenSource = context.CancellationTokenSource;
		}

		public override void ProcessEnvironment()
		{
			_respConverter = MachineEnvironment.ResponseConverter;
		}

		protected async Task<StartGameResponse> DoStartGameRequestAsync()
		{
			try
			{
				// Cancelling the token ends the retries with OperationCanceledException, which is
				// turned into a null result; other exceptions are not caught here.
				var response = await _slotRequestFacade.CallAndRepeatWhileFails(() => _gameService.StateAsync(_gameInfo.gameSubTypeId), _cancellationTokenSource.Token);

				_gameSession.UpdateData(response.userLevel, response.userStatus);

				return _respConverter.Convert<Slots.Common.API.Model.Machine.StartGameResponse, TelmeRia.Core.ReelNetAPI.StartGameResponse>(response);
			}
			catch (OperationCanceledException)
			{
				return null;
			}
		}
	}
}

/*
 * Builds line and stop animations for a multi-engine game, choosing the line animation by which
 * game zone is active. When the main engine stays active for this spin and the next, it uses the
 * base line animations. Otherwise it builds a switch sequence: play any mini slot win, win a
 * jackpot if one was hit, wait, then send SwitchEngineAllowedEvent, which the reel engine
 * component uses to resume the state machine. Reel stops are built per engine with a game-specific
 * anticipation helper, after the landing animators have processed the response.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Lines;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Slot.Slot.Slot118;
using TelmeRia.Slot.Slot.Slot118.Events;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot150
{
	internal class Slot150RegularSpinAnimationComponent  :
		MultiEngineRegularSpinAnimationComponent
	{
		private readonly Slot118Config _customGameConfig;
		private readonly Slot150MiniSlotAnimatorComponent _miniSlotWinAnimator;
		private readonly Slot118MiniSlotWinManager _miniSlotWinManager;
		private readonly Slot118GameZoneManager _gameZoneManager;
		private readonly IList<ILandingAnimator> _landingAnimators;
		/// <summary>
		/// Assigned by GetStateMachineInternal and used in Initialize to reach the
		/// SwitchEngineToIdle state.
		/// </summary>
		private Slot118GameStateMachine<SpinResponse> _stateMachine;

		public Slot150RegularSpinAnimationComponent(
			Slot118Config customGameConfig,
			Slot150MiniSlotAnimatorComponent miniSlotWinAnimator,
			Slot118MiniSlotWinManager miniSlotWinManager,
			Slot118GameZoneManager gameZoneManager,
			IList<ILandingAnimator> landingAnimators)
		{
			_customGameConfig = customGameConfig;
			_miniSlotWinAnimator = miniSlotWinAnimator;
			_miniSlotWinManager = miniSlotWinManager;
			_gameZoneManager = gameZoneManager;
			_landingAnimators = landingAnimators;
		}

		protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
		{
			return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();
		}

		/// <summary>
		/// After base initialization, the SwitchEngineToIdle state gets a lazily built animation
		/// that uses the base line animation with the regular sound model.
		/// </summary>
		public override void Initialize()
		{
			base.Initialize();
			_stateMachine.SwitchEngineToIdle.SetLazyAnimation(r => base.GetLineAnimation(r, GetRegularSoundModel()));
		}

		/// <summary>
		/// No active engine, or regular free spins, gives a zero-length action. The main-engine
		/// branch passes the machine's RegularSpinSoundModel instead of the sound model it was
		/// given.
		/// </summary>
		protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response,
			IReelSoundModel soundModelFactory)
		{
			var activeEngineIndex = _reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active));
			if (activeEngineIndex == -1 || _slotState.IsRegularFreespins)
				return new EmptyIntervalAction(0);
			if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
				return base.CreateLineAnimation(response, MachineEnvironment.RegularSpinSoundModel);
			return GetSwitchEngineAction(response, soundModelFactory, _gameZoneManager.ActiveGameZone,
				activeEngineIndex);
		}

		/// <summary>
		/// Same branching as CreateLineAnimation, except free spins are not checked and the given
		/// sound model is passed through in every branch.
		/// </summary>
		protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response,
			IReelSoundModel soundModelFactory)
		{
			var activeEngineIndex = _reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active));
			if (activeEngineIndex == -1)
				return new EmptyIntervalAction(0);
			if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
				return base.CreateAutoSpinsLineAnimation(response, soundModelFactory);
			return GetSwitchEngineAction(response, soundModelFactory, _gameZoneManager.ActiveGameZone,
				activeEngineIndex);
		}

		/// <summary>
		/// Mini slot zones start at 1 and zone 0 is the main engine; in zone 0 the sequence is only
		/// the one-second wait followed by SwitchEngineAllowedEvent.
		/// </summary>
		private AbstractIntervalAction GetSwitchEngineAction(SpinResponse response,
			IReelSoundModel soundModelFactory, int activeGameZone, int activeEngineIndex)
		{
			var actions = new List<AbstractIntervalAction>();
			if (activeGameZone > 0)
			{
				var winType = _miniSlotWinManager.GetWinType(activeEngineIndex, response,
					_responseHolder.SubViewReels[activeEngineIndex]);
				// Jackpot values are indexed from 0, so zone 3 reads jackpot 2; any other win type
				// shows the response's WinAmount.
				var win = winType == MiniSlotWinType.Jackpot
					? _miniSlotWinManager.GetJackpotValue(activeGameZone - 1)
					: response.WinAmount;
				// The base auto-spin line animation for this response is wrapped in the mini slot
				// win animation, together with the engine index, the amount and the win type.
				actions.Add(_miniSlotWinAnimator.GetMiniSlotWinningAction(activeGameZone,
					base.CreateAutoSpinsLineAnimation(response, soundModelFactory), activeEngineIndex, win, winType));
				// The jackpot is won by this step of the series, once the win animation has
				// finished.
				actions.Add(new FuncIntervalAction(() =>
				{
					if (winType == MiniSlotWinType.Jackpot)
						_miniSlotWinManager.WinJackpot(activeGameZone);
				}));
			}

			// One-second pause before the switch event is sent.
			actions.Add(new EmptyIntervalAction(1000));
			actions.Add(new FuncIntervalAction(() =>
			{
				MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.SwitchEngineAllowedEvent());
			}));

			return new SeriesAction(actions);
		}

		/// <summary>
		/// Landing animators process the Stop state's response before the stop actions that use
		/// them are built. Each engine i then gets a stop action built from its own engine,
		/// sub-view reels, config and anticipator, plus a new anticipation helper sized by that
		/// engine's reel count.
		/// </summary>
		protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
		{
			TelmeRia.Slot.Components.LandingAnimator.BaseLandingAnimator.ProcessResponse<SpinResponse>(base.GameStateMachine.Stop, _landingAnimators);
			return MultiEngineUtils.CreateAnticipationAllEnginesSeriesAction(_reelEngines, _gameConfigs,
				i => new Slot118SlotStopAction(i, _reelEngines[i], _responseHolder.SubViewReels[i],
					MultiEngineUtils.GetSpinConfig(_slotState, _gameConfigs[i]),
					_gameConfigs[i].AnticipationConfig, GetRegularSoundModel(),
					MachineEnvironment.AnticipatorActivator[i], _landingAnimators,
					new Slot150AnticipationHelper(_reelEngines[i].ReelConfig.ReelCount,
						_customGameConfig, _gameConfigs[i].AnticipationConfig))
			);
		}
	}
}
